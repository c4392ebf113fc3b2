/*
 * Models a controller as a BacnetObject plus its model name, messaging capabilities, byte order,
 * object id list and one list for each point-object type. The constructor runs the base
 * constructor first. It then gives every list an empty instance and sets ModelName to an empty
 * string, so a new device can be filled without null checks.
 */
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects
{
    public class BacnetDevice : BacnetObject
    {
        public BacnetDevice()
            : base()
        {
            this.AiPointObjects = new List<BacnetAnalogInputObject>();
            this.AoPointObjects = new List<BacnetAnalogOutputObject>();
            this.AvPointObjects = new List<BacnetAanalogValueObject>();
            this.BiPointObjects = new List<BacnetBinaryInputObject>();
            this.BoPointObjects = new List<BacnetBinaryOutputObject>();
            this.BvPointObjects = new List<BacnetBinaryValueObject>();
            this.MiPointObjects = new List<BacnetMultiStateInputObject>();
            this.MoPointObjects = new List<BacnetMultiStateOutputObject>();
            this.MvPointObjects = new List<BacnetMultiStateValueObject>();
            this.ModelName = string.Empty;
            this.ObjectIds = new List<int>();
        }

        public string ModelName { get; set; }

        /// <summary>
        /// The constructor does not set MessageSegmentation or EndianType, so both start at their
        /// enums' default values.
        /// </summary>
        public MessageSegmentation MessageSegmentation { get; set; }       

        /// <summary>
        /// Starts false until something sets it.
        /// </summary>
        public bool IsReadPropertyMultipleSupported { get; set; }

        public Endian EndianType { get; set; }

        /// <summary>
        /// Object ids are ints here, while ObjectId on each BacnetObject is a uint.
        /// </summary>
        public IEnumerable<int> ObjectIds { get; set; }

        /// <summary>
        /// Each setter can replace its list, even with null, so the empty-list guarantee holds only
        /// until a list is reassigned.
        /// </summary>
        public IList<BacnetAnalogInputObject> AiPointObjects { get; set; }

        public IList<BacnetAnalogOutputObject> AoPointObjects { get; set; }

        public IList<BacnetAanalogValueObject> AvPointObjects { get; set; }

        public IList<BacnetBinaryInputObject> BiPointObjects { get; set; }

        public IList<BacnetBinaryOutputObject> BoPointObjects { get; set; }

        public IList<BacnetBinaryValueObject> BvPointObjects { get; set; }

        public IList<BacnetMultiStateInputObject> MiPointObjects { get; set; }

        public IList<BacnetMultiStateOutputObject> MoPointObjects { get; set; }

        public IList<BacnetMultiStateValueObject> MvPointObjects { get; set; }
    }
}
