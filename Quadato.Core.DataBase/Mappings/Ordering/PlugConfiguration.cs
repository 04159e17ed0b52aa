/*
 * The mapped record of an ordered cable: its cable article, length and material number, and one
 * PlugEnding per side; EndingType lists the kinds of ending, which PlugEnding stores as an int.
 */
namespace Quadato.Core.DataBase.Mappings.Ordering
{
    /// <summary>
    /// An ordered cable with a plug ending on each side.
    /// </summary>
    public class PlugConfiguration : DataBaseRecord
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string MaterialNumber { get; set; }
        public double CableLength { get; set; }
        public CableInfo CableInfo { get; set; }
        public PlugEnding LeftEnding { get; set; }
        public PlugEnding RightEnding { get; set; }
    }

    public class CableInfo : DataBaseRecord
    {
        public int Id { get; set; }
        public string ArticleNumber { get; set; }
    }

    /// <summary>
    /// PlugEnding keeps the int value of these members, so their order sets the stored numbers:
    /// Signal is 0 and Crimp is 5.
    /// </summary>
    public enum EndingType
    {
        Signal,
        Power,
        Rectangle,
        DSub,
        FreeWire,
        Crimp
    }
}
