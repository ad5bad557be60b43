namespace About
{
    /// <summary>
    /// The About and Update windows of the program's Help menu (About.About.RunFrmAbout/RunFrmUpdate).
    /// </summary>
    public static class About
    {
        /// <summary>The programs these windows describe.</summary>
        public enum Programs
        {
            BRITELIN
        }

        /// <summary>Shows the program, its version and whom it is registered for (the registration info text).</summary>
        public static void RunFrmAbout(string lang, Programs program, string version, string registrationInfo)
        {
            using (frmAbout form = new frmAbout(program, version, registrationInfo))
            {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Shows the installed version. Returns true when an update was started and the program must
        /// close; no update source is known to the program here, so it returns false.
        /// </summary>
        public static bool RunFrmUpdate(string lang, Programs program, string version)
        {
            using (frmUpdate form = new frmUpdate(program, version))
            {
                form.ShowDialog();
            }
            return false;
        }
    }
}
