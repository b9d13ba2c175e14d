using System.Collections.Generic;
using CommonRegister.ViewModels;
using Xunit;

namespace CommonRegister.Tests
{
    public class BaseModelTests
    {
        // Every binding of the two windows rests on the raised name being the property's own.
        [Fact]
        public void SettingAPropertyRaisesItsOwnName()
        {
            var model = new RegisterInfoModel();
            // Without a subscriber nothing is raised, and nothing fails.
            model.RegisterEmail = "user@example.com";

            var raised = new List<string>();
            model.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
            model.RegisterEmail = "other@example.com";
            model.RegisterDeviceLimitInfo = "Unlimited";

            Assert.Equal(new[] { "RegisterEmail", "RegisterDeviceLimitInfo" }, raised);
        }
    }
}
