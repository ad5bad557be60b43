using Xunit;

namespace PrivaRen.Tests
{
    public class RegistrationTests
    {
        // The service's own check (as PrivaRenService.CheckForRegistration runs it) against the licence stand-in.
        [Fact]
        public void RegistrationCheck_AnswersDemo()
        {
            Registration.Initialise(0x200000, false, "EN");

            Assert.True(Registration.CheckRegistration());
            Assert.True(Registration.IsDemo);
        }
    }
}
