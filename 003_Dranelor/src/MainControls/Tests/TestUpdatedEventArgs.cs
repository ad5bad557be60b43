/*
 * Carries event data naming a test prototype and the test that owns it; both start null and stay
 * so until a caller sets the properties.
 */
using System;
using Model.DostawcyDanych;
using Model.Obiekty;

namespace Dranelor.MainControls.Tests
{
    public class TestUpdatedEventArgs : EventArgs
    {
        TestPrototype _subtest;
        Test _test;
        public TestUpdatedEventArgs()
            : base()
        {
        }
        public Test Owner
        {
            get { return _test; }
            set { _test = value; }
        }
        public TestPrototype SubTest
        {
            get { return _subtest; }
            set { _subtest = value; }
        }
    }
}
