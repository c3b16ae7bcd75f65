using System;

namespace WelleNex.BusinessLayer.ActionLog
{
    /// <summary>
    /// Ein Eintrag im Aktionsprotokoll (Tabelle ActionLog): was mit welchem Dokument
    /// zu welchem anderen Dokument geschah (Druck, Kopie, Buchung)
    /// </summary>
    [Serializable]
    public class ActionLog
    {
        public int ID { get; set; }

        public ActionLogger.Task Task { get; set; }

        public ActionLogger.DocumentTyp FromTyp { get; set; }

        public int FromID { get; set; }

        public ActionLogger.DocumentTyp ToTyp { get; set; }

        public int ToID { get; set; }

        public DateTime ActionTime { get; set; }
    }
}
