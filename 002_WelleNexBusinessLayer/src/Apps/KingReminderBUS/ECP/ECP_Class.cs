/*
 * Two enums in the ECP namespace: action codes with None as zero, and a Geschlecht type numbered
 * from one.
 */
using System;

namespace WelleNex.BusinessLayer.Apps.KingReminderBUS.ECP
{
    #region Enum
    public enum AktionTyp
    {
        None = 0,
        MAH = 1,
        INT = 2,
        BER = 3,
        TEL = 4,
        MA2 = 5,
        KMS = 6
    }

    public enum Geschlecht
    {
        Herr = 1,
        Frau = 2,
        Firma = 3
    }
    #endregion
}
