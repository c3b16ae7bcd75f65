// Stand-in für combit List & Label 18 (combit.ListLabel18.ListLabel, nicht erhältlich):
// nur das Objekt, das ProjectList braucht. Die Lizenzangabe wird nur gespeichert.
namespace combit.ListLabel18
{
    public class ListLabel
    {
        /// <summary>
        /// Lizenzangabe (wird nur gespeichert)
        /// </summary>
        public string LicensingInfo { get; set; }
    }
}
