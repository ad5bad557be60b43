// Stand-in for the maker's registration client reg.Reg (not available here).
// It never answers "registered": no key is made, accepted or stored, so every program runs as a demo.
using System;
using System.Windows.Forms;

namespace reg
{
    public class Reg
    {
        private string _version;

        public string a5(uint programID)
        {
            return Environment.MachineName;
        }

        public string a8()
        {
            return reg_wspulne.funkcjeWspulne.KodujMD5(Environment.MachineName);
        }

        public void a1_fast(string hash, string lang, string hw, uint programID, string version, ref string callToken)
        {
            _version = version;
            callToken = reg_wspulne.funkcjeWspulne.KodujMD5(hash + hw + programID);
        }

        public void a7(ref string token, ref int counter)
        {
            counter++;
            token = reg_wspulne.funkcjeWspulne.KodujMD5(token + counter);
        }

        public bool a3(string token)
        {
            return false;
        }

        public string a4(string token)
        {
            return "\n\n\n\n\n\n\n\n";
        }

        public void a2(string token)
        {
            MessageBox.Show("This copy is not registered (" + _version + "). Registration is not available.", "Registration");
        }
    }
}
