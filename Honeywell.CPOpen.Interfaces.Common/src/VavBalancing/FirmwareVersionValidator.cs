/*
 * Decides whether a controller's firmware supports multiple-VAV balancing, by model and minimum
 * version. The public method matches the model name exactly and case-sensitively against two known
 * models. The private helper then extracts three numeric version parts from the firmware string
 * and compares them with that model's minimum.
 */
using System;

namespace Honeywell.CPOpen.Interfaces.Common.VavBalancing
{
    public static class FirmwareVersionValidator
    {
        //CPVAV
        public const string CpVavModelName = "CP-VAV";
        public const string CpVavMultipleVavBalancingCompatibleVersion = "2.5.6";

        //CPVAV2A
        public const string CpVav2AModelName = "CPO-VAV2A";
        public const string CpVav2AMultipleVavBalancingCompatibleVersion = "2.6.3";

        private const char PeriodSeparator = '.';
        private const int MajorVersionIndex = 0;
        private const int MinorVersionIndex = 1;
        private const int BuildVersionIndex = 2;

        public static bool IsControllerFirmwareVersionCompatibleWithMultiBalancing(string modelName, string firmwareVersion)
        {
            if ((string.Compare(modelName, CpVavModelName) == 0) && IsFirmwareVersionCompatibleWithMultiBalancing(firmwareVersion, CpVavMultipleVavBalancingCompatibleVersion))
            {
                return true;
            }
            if ((string.Compare(modelName, CpVav2AModelName) == 0) && IsFirmwareVersionCompatibleWithMultiBalancing(firmwareVersion, CpVav2AMultipleVavBalancingCompatibleVersion))
            {
                return true;
            }

            return false;
        }

        private static bool IsFirmwareVersionCompatibleWithMultiBalancing(string firmwareVersion, string compatibleFirmwareVersion)
        {

            if (string.IsNullOrEmpty(firmwareVersion))
            {
                return false;
            }

            // Fewer than three parts, such as "2.5", or a non-numeric part like "7b", throw inside
            // the try and become false.
            try
            {
                string firmwareVersionInUpperCase = firmwareVersion.ToUpper();
                int startingOfVersionString = firmwareVersionInUpperCase.IndexOf("VAV_V");
                if (startingOfVersionString == -1)
                {
                    return false;
                }
                string[] versionSplits = firmwareVersionInUpperCase.Substring(startingOfVersionString + "VAV_V".Length).Split(FirmwareVersionValidator.PeriodSeparator);

                Version firmwareVersionToCheck = new Version(Convert.ToInt32(versionSplits[FirmwareVersionValidator.MajorVersionIndex]), Convert.ToInt32(versionSplits[FirmwareVersionValidator.MinorVersionIndex]), Convert.ToInt32(versionSplits[FirmwareVersionValidator.BuildVersionIndex]));
                // The minimum strings must parse as a Version, so any edit to those constants
                // needs a valid dotted form.
                Version compatibleVersion = new Version(compatibleFirmwareVersion);

                if (firmwareVersionToCheck >= compatibleVersion)
                {
                    return true;
                }

            }
            catch
            {
                return false;
            }

            return false;
        }
    }
}
