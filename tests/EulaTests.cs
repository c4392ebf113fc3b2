using System;
using System.IO;
using Honeywell.CPOpen.Tool.ICS.App;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CPOpen.Tool.ICS.Presentation.Presenters;
using Xunit;

namespace Honeywell.CPOpen.Tool.ICS.Tests
{
    public class EulaTests
    {
        [Fact]
        public void EulaAnswerIsKeptInThePreferencesFileAcrossStarts()
        {
            var file = Path.Combine(Path.GetTempPath(), "ics-preferences-" + Guid.NewGuid());
            var container = InversionOfControlWrapper.GetInstance();
            var platform = TestProgram.Container.Create<IUserPreferences>();
            container.RegisterInstance<IUserPreferences>(new UserPreferences(file));
            var first = new EulaPresenter();
            Assert.False(first.EulaRecordExists());
            Assert.False(first.IsEulaAccepted());

            first.AcceptEula();
            container.RegisterInstance<IUserPreferences>(new UserPreferences(file));
            var second = new EulaPresenter();
            Assert.True(second.IsEulaAccepted());

            second.RejectEula();
            container.RegisterInstance<IUserPreferences>(new UserPreferences(file));
            var third = new EulaPresenter();
            Assert.True(third.EulaRecordExists());
            Assert.False(third.IsEulaAccepted());
            container.RegisterInstance(platform);
        }
    }
}
