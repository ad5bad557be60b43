/*
 * Contract for a test-editing view: its TestType, the edited TestPrototype, an update flag, and
 * layout and update calls taking a test.
 */
using static Model.DostawcyDanych.Settings;
using Model.Obiekty;

namespace Dranelor.MainControls.TestEdit
{
    interface ITestView
    {
        TestType type { get; }

        TestPrototype editedTest { get; }



        bool UpdateView { get; }

        void prepareLayout(TestPrototype test);

        void updateTest(TestPrototype test);

    }
}
