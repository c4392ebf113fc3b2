/*
 * Maps lighting codes to display strings and back. Sequence codes 0 to 3 name a single state, and
 * lighting support IDs 1 to 3 name a support mode. GetStateSequenceListFOrBO picks which sequence
 * codes apply for a given state count, so its results can be fed to GetSequenceText.
 */
using System.Collections;

namespace Honeywell.CPOpen.Interfaces.Common.Constants
{
    public class LightingSupportConstants
    {
        public const string Toggle = "Toggle";
        public const string ON = "ON";
        public const string OFF = "OFF";
        public const string Light = "Light";
        public const string ToggleOnOff = "Toggle OnOff";
        public const string OnOff = "OnOff";

        /// <summary>
        /// Unknown codes fall through the switch and return an empty string; for example 2 gives
        /// "ON" and 7 gives "".
        /// </summary>
        public static string GetSequenceText(int sequence)
        {
            string retValue = string.Empty;

            switch (sequence)
            {
                case 0: retValue = LightingSupportConstants.Light;
                    break;

                case 1: retValue = LightingSupportConstants.Toggle;
                    break;
                
                case 2: retValue = LightingSupportConstants.ON;
                    break;
                
                case 3: retValue = LightingSupportConstants.OFF;
                    break;
                
            }

            return retValue;
        }

        /// <summary>
        /// Returns boxed int sequence codes. Two states give 0,1 (Light, Toggle), three give 0,2,3
        /// (Light, ON, OFF), and four give 0 to 3. Any other count gives an empty list rather than
        /// null.
        /// </summary>
        public static ArrayList GetStateSequenceListFOrBO(int stateCount)
        {
            ArrayList sequenceArrayList = new ArrayList();

            if (stateCount == 2)
            {
                sequenceArrayList.Add(0);
                sequenceArrayList.Add(1);
            }
            else if (stateCount == 3)
            {
                sequenceArrayList.Add(0);
                sequenceArrayList.Add(2);
                sequenceArrayList.Add(3);
            }
            else if (stateCount == 4)
            {
                sequenceArrayList.Add(0);
                sequenceArrayList.Add(1);
                sequenceArrayList.Add(2);
                sequenceArrayList.Add(3);
            }
            

            return sequenceArrayList;    
        }


        /// <summary>
        /// Inverse of GetLightingSupportID. IDs 1, 2 and 3 round-trip through both methods, while
        /// any other ID yields an empty string, which maps back to 0.
        /// </summary>
        public static string GetLightingSupportText(int lightingSupport)
        {
            string retValue = string.Empty;

            switch (lightingSupport)
            {
                case 1: retValue = LightingSupportConstants.Toggle;
                    break;
                case 2: retValue = LightingSupportConstants.OnOff;
                    break;
                case 3: retValue = LightingSupportConstants.ToggleOnOff;
                    break;
            }

            return retValue;
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "onoff" or "ON" return 0. A null argument
        /// matches no case and also returns 0.
        /// </summary>
        public static int GetLightingSupportID(string lightingSupportText)
        {
            int retValue = 0;

            switch (lightingSupportText)
            {
                case LightingSupportConstants.Toggle: retValue = 1;
                    break;
                case LightingSupportConstants.OnOff: retValue = 2;
                    break;
                case LightingSupportConstants.ToggleOnOff: retValue = 3;
                    break;
            }

            return retValue;
        }
    }
}
