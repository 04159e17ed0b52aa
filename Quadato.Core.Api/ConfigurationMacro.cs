using Quadato.Core.Api.P8;

namespace Quadato.Core.Api.P8MacroConfig
{
    /// <summary>
    /// What the macro generator needs of a configuration: the cable, each side's terminals,
    /// bridges and plug, and each wire with the indexes of the terminals it joins.
    /// </summary>
    public class ConfigurationMacro
    {
        public string CableArtNumber { get; set; }
        public double CableLength { get; set; }
        public string ConfigurationMaterialNumber { get; set; }
        public MacroWire[] Wires { get; set; }
        public Terminal[] LeftTerminals { get; set; }
        public Terminal[] RightTerminals { get; set; }
        public Bridge[] LeftBridges { get; set; }
        public Bridge[] RightBridges { get; set; }
        public PlugArticle[] LeftPlug { get; set; }
        public PlugArticle[] RightPlug { get; set; }
    }

    /// <summary>
    /// A wire of the cable: indexes into LeftTerminals and RightTerminals.
    /// </summary>
    public class MacroWire
    {
        public int[] LeftTerminalsIndexs { get; set; }
        public int[] RightTerminalsIndexs { get; set; }
    }

    public class Terminal
    {
        public string TerminalName { get; set; }
    }

    /// <summary>
    /// Two terminals of the same plug joined, as indexes into that side's terminals.
    /// </summary>
    public class Bridge
    {
        public int FirstTerminalIndex { get; set; }
        public int SecondTerminalIndex { get; set; }
    }
}

namespace Quadato.Core.Api.P8
{
    public class PlugArticle
    {
        public string ArticleNumber { get; set; }
    }
}
