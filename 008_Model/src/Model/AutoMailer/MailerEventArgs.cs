/*
 * Carries which outcome ended a Mailer run to the finish handlers; the value is set once in the
 * constructor and only read afterwards.
 */
using System;
using Model.Obiekty;
using Model.DostawcyDanych;
using Model.Pomocnicze;

namespace Model.AutoMailer
{
    public class MailerEventArgs : EventArgs
    {
        private Mailer.InfoType info;

        public MailerEventArgs(Mailer.InfoType info)
        {
            this.info = info;
        }

        public Mailer.InfoType Type
        {
            get
            {
                return info;
            }
        }
    }
}
