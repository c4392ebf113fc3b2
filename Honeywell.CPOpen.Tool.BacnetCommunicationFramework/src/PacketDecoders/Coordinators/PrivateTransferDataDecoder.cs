using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;

using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators
{
    /// <summary>
    ///     PrivateTransferDataDecoder class.
    /// </summary>
    internal class PrivateTransferDataDecoder : IPrivateTransferDataDecoder
    {
        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="PrivateTransferDataDecoder" /> class.
        /// </summary>
        public PrivateTransferDataDecoder()
        {
            // Only uint and float are mapped; any other T makes the dictionary indexer in Decode
            // throw KeyNotFoundException.
            this._typeToDecoderMapEx = new Dictionary<Type, Func<BacnetByteData, object>>
            {
                {typeof (uint), DecodeUintFromBacnetType},
                {typeof (float), DecodeFloatFromBacnetType}
            };
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Decodes the uint from bacnet type.
        /// </summary>
        /// <param name="dataToDecode">The data to decode.</param>
        /// <returns>object.</returns>
        private static object DecodeUintFromBacnetType(BacnetByteData dataToDecode)
        {
            return BacnetDataDecodeHelper.DecodeUint(dataToDecode);
        }

        /// <summary>
        ///     Decodes the float from bacnet type.
        /// </summary>
        /// <param name="dataToDecode">The data to decode.</param>
        /// <returns>object.</returns>
        private static object DecodeFloatFromBacnetType(BacnetByteData dataToDecode)
        {
            return BacnetDataDecodeHelper.DecodeReal(dataToDecode);
        }

        /// <summary>
        ///     Decodes the specified data.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data">The data.</param>
        /// <returns>T.</returns>
        public T Decode<T>(BacnetByteData data)
        {
            // The map is keyed on T itself, and the decoder's boxed result is cast straight back
            // to T.
            return (T) this._typeToDecoderMapEx[typeof (T)].Invoke(data);
        }

        #endregion

        #region Fields

        /// <summary>
        ///     The type to decoder map ex
        /// </summary>
        private readonly IDictionary<Type, Func<BacnetByteData, object>> _typeToDecoderMapEx;

        #endregion
    }
}
