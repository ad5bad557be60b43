using System;
using System.Threading;

namespace Model.Pomocnicze
{
    /// <summary>
    /// Re-runs the registration check (Registration.CheckRegistration) every interval and raises
    /// demoDetected when a registered program turns out to be in demo mode.
    /// </summary>
    public class RegistrationChecker : IDisposable
    {
        public static event EventHandler demoDetected;

        private readonly string _lang;
        private Timer _timer;
        private bool _wasRegistered;

        public RegistrationChecker(string lang, int interval)
        {
            _lang = lang;
            _wasRegistered = !Registration.IsDemo;
            _timer = new Timer(check, null, interval, interval);
        }

        private void check(object state)
        {
            try
            {
                bool demo = Registration.CheckRegistration();
                if (demo && _wasRegistered && demoDetected != null)
                    demoDetected(this, EventArgs.Empty);
                _wasRegistered = !demo;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
        }

        public void Dispose()
        {
            if (_timer != null) _timer.Dispose();
            _timer = null;
        }
    }
}
