using System.Collections.Generic;

namespace Quadato.Core.DataBase.Mappings.Ordering
{
    /// <summary>
    /// One end of a cable: the plug, which of its terminals carries which wire of the cable, and
    /// the bridges between two terminals of the plug.
    /// </summary>
    public class PlugEnding : DataBaseRecord
    {
        public PlugEnding()
        {
            PinPoleWireAssignments = new List<PinPoleWireAssignment>();
            Bridges = new List<PlugBridge>();
        }

        public int Id { get; set; }
        /// <summary>
        /// An EndingType value.
        /// </summary>
        public int EndingType { get; set; }
        public string PlugArticleNumber { get; set; }
        public IList<PinPoleWireAssignment> PinPoleWireAssignments { get; set; }
        public IList<PlugBridge> Bridges { get; set; }
    }

    public class PinPoleWireAssignment
    {
        public string TerminalName { get; set; }
        /// <summary>
        /// The wire of the cable, counted from 1.
        /// </summary>
        public int WireNumber { get; set; }
    }

    public class PlugBridge
    {
        public string FirstTerminalName { get; set; }
        public string SecondTerminalName { get; set; }
    }
}
