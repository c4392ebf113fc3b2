/*
 * Decides byte order per device model from a stored firmware threshold. Store loads
 * model-to-version pairs from strings. GetEndianess reports little endian for firmware below the
 * model's threshold, or for every version when the threshold is -1. Models not stored, and any
 * failure, give big endian.
 */
using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils
{
    public class EndiannessRetreiver : IEndiannessRetreiver
    {
        /// <summary>
        /// Maps a model name to the firmware version below which that model uses little endian; -1
        /// means every version does.
        /// </summary>
        private IDictionary<string, double> littleEndianDetails =
            new Dictionary<string, double>();


        public void Store(IDictionary<string, string> namveValueCollection)
        {
            if (namveValueCollection != null)
            {
                foreach (var modelName in namveValueCollection.Keys)
                {
                    // The conversion uses the current culture and sits outside Add's try, so a
                    // non-numeric value throws out of Store and stops the remaining entries.
                    double firmwareVersion = Convert.ToDouble(namveValueCollection[modelName]);
                    Add(modelName, firmwareVersion);
                }
            }
        }

        /// <summary>
        /// An existing model is overwritten, so the last value stored for a model wins.
        /// </summary>
        private void Add(string modelName, double firmwareVersion)
        {
            try
            {
                if (Contains(modelName))
                {
                    littleEndianDetails[modelName] = firmwareVersion;
                    return;
                }
                littleEndianDetails.Add(modelName, firmwareVersion);
            }
            catch (Exception)
            {
            }
        }

        private bool Contains(string modelName)
        {
            return littleEndianDetails.ContainsKey(modelName);
        }

        public Endian GetEndianess(string modelName, double firmwareVersion)
        {
            try
            {
                if (Contains(modelName))
                {
                    double value = littleEndianDetails[modelName];
                    // The -1 marker is checked before the comparison, so it means little endian
                    // for every firmware version.
                    if (value == -1)
                    {
                        return Endian.LittleEndian;
                    }
                    // With a threshold of 2.5, firmware 2.4 gives little endian and 2.5 or above
                    // gives big endian.
                    if (firmwareVersion < value)
                    {
                        return Endian.LittleEndian;
                    }
                    return Endian.BigEndian;
                }
                return Endian.BigEndian;
            }
            catch (Exception)
            {
                //ignored
            }
            return Endian.BigEndian;
        }
    }
}
