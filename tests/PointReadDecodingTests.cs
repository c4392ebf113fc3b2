/*
 * Checks how the point summary handler's reads turn BACnet answers into strings: arrays and lists
 * joined with ";", an error answer kept as class and code, and dates, booleans, integers, doubles,
 * strings and octet strings. A class fixture discovers both devices once for the whole class,
 * waits until the request sender knows them, and sets up 3102 for ReadPropertyMultiple. Read
 * requests one property on object instance 1 and returns the first property answered within
 * Patience. Properties outside the named enumeration are reached by casting plain numbers to the
 * property type.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Interfaces.Common;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Xunit;

namespace Honeywell.CPOpen.Tool.ICS.Tests
{
    /// <summary>
    /// The answers of the point summary's reads as 002 decodes them, for the BACnet standard's encodings of the stand-in:
    /// 3101 answers ReadProperty, 3102 ReadPropertyMultiple.
    /// </summary>
    public class PointReadDecodingTests : IClassFixture<PointReadDecodingTests.Devices>
    {
        private const uint ReadPropertyDevice = 3101;

        private const uint ReadPropertyMultipleDevice = 3102;

        /// <summary>
        /// Finds the two devices and has 3102 read with ReadPropertyMultiple.
        /// </summary>
        public class Devices
        {
            /// <summary>
            /// xUnit builds this once, before the class's first test, and every test in the class
            /// shares it.
            /// </summary>
            public Devices()
            {
                var discovery = TestProgram.Container.Create<IDeviceDiscoveryBacnetHandler>();
                discovery.DiscoverRange(ReadPropertyDevice, ReadPropertyMultipleDevice);
                var sender = TestProgram.Container.Create<IAsynchronousBacnetRequestSender>();
                // Discovery answers arrive asynchronously, so the test polls until both devices
                // are known.
                Assert.True(TestProgram.WaitFor(() => sender.GetDevice(ReadPropertyDevice) != null && sender.GetDevice(ReadPropertyMultipleDevice) != null));
                // The next line then waits until the sender's record of 3102 reports
                // ReadPropertyMultiple as supported, so later reads to 3102 can use it.
                TestProgram.Container.Create<IControllerSummaryBacnetHandler>().SetRpmFlag(ReadPropertyMultipleDevice, false);
                Assert.True(TestProgram.WaitFor(() => sender.GetDevice(ReadPropertyMultipleDevice).IsReadPropertyMultipleSupported));
            }
        }

        private static BacnetProperty Read(uint device, BacnetObjectType type, BacNetPropertyType property)
        {
            var answered = new BlockingCollection<BacnetProperty>();
            TestProgram.Container.Create<IPointSummaryBacnetHandler>().RefreshPointProperties(device,
                new[] { new BacnetProperty { ParentBacnetObjectType = type, ParentObjectInstanceId = 1, PropertyId = (uint)property } },
                x => x.BacnetProperties.ToList().ForEach(answered.Add));
            BacnetProperty answer;
            Assert.True(answered.TryTake(out answer, TestProgram.Patience));
            return answer;
        }

        [Fact]
        public void ReadPropertyOfAWholeArrayGivesEveryElement()
        {
            // No array index is given, so the whole array comes back; splitting on ";" must give
            // 16 entries, each "NULL".
            var priorityArray = Read(ReadPropertyDevice, BacnetObjectType.AnalogValue, BacNetPropertyType.priority_array).Value.Split(';');

            Assert.Equal(Enumerable.Repeat("NULL", 16), priorityArray);
        }

        [Fact]
        public void ReadPropertyOfStateTextEndsAtTheClosingTag()
        {
            // The list must stop at its closing tag; any data after it would otherwise be added to
            // the text.
            Assert.Equal("Low;Medium;High", Read(ReadPropertyDevice, BacnetObjectType.MultiStateValue, BacNetPropertyType.state_text).Value);
        }

        [Fact]
        public void AnErrorAnswerToReadPropertyGivesItsClassAndCode()
        {
            var property = Read(ReadPropertyDevice, BacnetObjectType.AnalogValue, BacNetPropertyType.state_text);

            // An AnalogValue has no state_text here, so the device answers with an error, and its
            // class and code are kept on the property.
            Assert.Equal(new uint[] { 2, 32 }, new[] { property.ErrorClass, property.ErrorCode });
        }

        [Fact]
        public void ADateWithAnUnspecifiedDayOfWeekKeepsItsValue()
        {
            // The unspecified day of the week shows as (***), while the year, month and day are
            // kept.
            Assert.Equal("2024/5/31(***)", Read(ReadPropertyDevice, BacnetObjectType.AnalogInput, BacNetPropertyType.local_date).Value);
        }

        [Fact]
        public void ReadPropertyOfABooleanArrayGivesEveryElement()
        {
            Assert.Equal("TRUE;FALSE", Read(ReadPropertyDevice, BacnetObjectType.AnalogInput, (BacNetPropertyType)172).Value);
        }

        [Fact]
        public void APositiveIntegerInOneOctetAndADoubleOfZeroKeepTheirValues()
        {
            Assert.Equal("5", Read(ReadPropertyDevice, BacnetObjectType.AnalogInput, BacNetPropertyType.utc_offset).Value);
            Assert.Equal("0", Read(ReadPropertyDevice, BacnetObjectType.AnalogInput, (BacNetPropertyType)5000).Value);
        }

        [Fact]
        public void StringsWithALengthOctetOrALongerLengthAreReadWhole()
        {
            // The 260 characters are more than 255, so the encoding needs more than one length
            // octet and the text must still come back whole.
            Assert.Equal(string.Concat(Enumerable.Repeat("0123456789", 26)), Read(ReadPropertyDevice, BacnetObjectType.AnalogInput, BacNetPropertyType.description).Value);
            Assert.Equal("a1a2a3a4a5a6", Read(ReadPropertyDevice, BacnetObjectType.AnalogInput, (BacNetPropertyType)5001).Value);
            // Each of the 260 octets is shown as two hex digits and the pattern wraps after ff;
            // for example index 256 gives "00".
            Assert.Equal(string.Concat(Enumerable.Range(0, 260).Select(x => (x % 256).ToString("x2"))),
                Read(ReadPropertyDevice, BacnetObjectType.AnalogInput, (BacNetPropertyType)5002).Value);
        }

        [Fact]
        public void AWeeklyScheduleWithAnEmptyDayGivesEveryTimeValue()
        {
            // An empty day in the schedule must not stop the decoding of the time values that
            // follow it.
            Assert.Equal("{8:0:1;17:0:0}", Read(ReadPropertyMultipleDevice, BacnetObjectType.MultiStateValue, BacNetPropertyType.weekly_schedule).Value);
        }

        [Fact]
        public void AMultistatePriorityArrayStaysAnArray()
        {
            var priorityArray = Read(ReadPropertyMultipleDevice, BacnetObjectType.MultiStateValue, BacNetPropertyType.priority_array).Value;

            // Even a single commanded slot, 2, comes back with the other 15 as NULL, 16 entries in
            // all.
            Assert.Equal("2;" + string.Join(";", Enumerable.Repeat("NULL", 15)), priorityArray);
        }
    }
}
