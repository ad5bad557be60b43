using Controler;
using ComponentFactory.Krypton.Toolkit;
using Model.DostawcyDanych;

namespace Dranelor.MainControls.TestEdit
{
    class OpenForm
    {
        /// <summary>
        /// Only BLOB tests open a dialog; every other type returns false, meaning the view needs
        /// no refresh.
        /// </summary>
        public static bool showForm(Controler.Controler controler, Model.Obiekty.TestPrototype test, KryptonForm caller)
        {
            switch (test.TestType)
            {
                case Settings.TestType.BLOB:
                    frmValueBinary testView = new frmValueBinary(controler, test);
                    testView.prepareLayout(test);
                    testView.ShowDialog(caller);
                    // UpdateView is read after ShowDialog returns and before Dispose, so the
                    // dialog's answer is captured while the form still exists.
                    bool ret = testView.UpdateView;
                    testView.Dispose();
                    return ret;
                default:
                    return false;
            }
        }
    }
}
