/*
 * Translate reads a PlugConfiguration and its two endings and builds a ConfigurationMacro in which
 * terminal names become positions in each side's terminal list. The wires' terminal indexes and
 * the bridges both point into those same lists. A missing ending counts as one with no
 * assignments, no bridges and no plug.
 */
using System.Collections.Generic;
using System.Linq;
using Quadato.Core.Api.P8;
using Quadato.Core.Api.P8MacroConfig;
using Quadato.Core.DataBase.Mappings.Ordering;

namespace RenneRel.Api.P8Macro.DataProvider.Translators
{
    /// <summary>
    /// Builds the macro generator's data from a stored configuration. Each side's terminals are
    /// those that carry a wire, in the order of their assignments; the wires are the wire numbers
    /// found on either side, in ascending order.
    /// </summary>
    public class PlugConfiguration2ConfigurationMacro
    {
        private readonly PlugConfiguration _plugConfiguration;

        public PlugConfiguration2ConfigurationMacro(PlugConfiguration plugConfiguration)
        {
            _plugConfiguration = plugConfiguration;
        }

        public ConfigurationMacro Translate()
        {
            PlugEnding left = _plugConfiguration.LeftEnding;
            PlugEnding right = _plugConfiguration.RightEnding;
            // Both lists are built before the wires and bridges, because every index set below is
            // a position in them.
            List<string> leftTerminals = getTerminalNames(left);
            List<string> rightTerminals = getTerminalNames(right);

            ConfigurationMacro result = new ConfigurationMacro();
            // A configuration without CableInfo gives a null cable article number instead of
            // failing.
            result.CableArtNumber = _plugConfiguration.CableInfo == null ? null : _plugConfiguration.CableInfo.ArticleNumber;
            result.CableLength = _plugConfiguration.CableLength;
            result.ConfigurationMaterialNumber = _plugConfiguration.MaterialNumber;
            result.LeftTerminals = leftTerminals.Select(name => new Terminal { TerminalName = name }).ToArray();
            result.RightTerminals = rightTerminals.Select(name => new Terminal { TerminalName = name }).ToArray();
            result.LeftBridges = getBridges(left, leftTerminals);
            result.RightBridges = getBridges(right, rightTerminals);
            result.LeftPlug = getPlug(left);
            result.RightPlug = getPlug(right);
            // Example: left assignments (A,1), (B,2), (A,3) and right assignments (X,1), (Y,3)
            // give left terminals [A, B], right terminals [X, Y], and wires 1, 2, 3 with left
            // indexes [0], [1], [0] and right indexes [0], [], [1]; a wire found on only one side
            // gets an empty array for the other.
            result.Wires = getAssignments(left).Concat(getAssignments(right))
                .Select(assignment => assignment.WireNumber).Distinct().OrderBy(wire => wire)
                .Select(wire => new MacroWire
                {
                    LeftTerminalsIndexs = getTerminalIndexes(left, leftTerminals, wire),
                    RightTerminalsIndexs = getTerminalIndexes(right, rightTerminals, wire)
                }).ToArray();
            return result;
        }

        private static IEnumerable<PinPoleWireAssignment> getAssignments(PlugEnding ending)
        {
            return ending == null ? Enumerable.Empty<PinPoleWireAssignment>() : ending.PinPoleWireAssignments;
        }

        private static List<string> getTerminalNames(PlugEnding ending)
        {
            return getAssignments(ending).Select(assignment => assignment.TerminalName).Distinct().ToList();
        }

        private static int[] getTerminalIndexes(PlugEnding ending, List<string> terminals, int wire)
        {
            // The names come from the same assignments that built the list, so no index here is
            // -1; Distinct keeps a single index when a terminal carries the same wire more than
            // once.
            return getAssignments(ending).Where(assignment => assignment.WireNumber == wire)
                .Select(assignment => terminals.IndexOf(assignment.TerminalName)).Distinct().ToArray();
        }

        /// <summary>
        /// A bridge to a terminal that carries no wire gets the index -1.
        /// </summary>
        private static Bridge[] getBridges(PlugEnding ending, List<string> terminals)
        {
            if (ending == null)
                return new Bridge[0];
            return ending.Bridges.Select(bridge => new Bridge
            {
                FirstTerminalIndex = terminals.IndexOf(bridge.FirstTerminalName),
                SecondTerminalIndex = terminals.IndexOf(bridge.SecondTerminalName)
            }).ToArray();
        }

        private static PlugArticle[] getPlug(PlugEnding ending)
        {
            if (ending == null)
                return new PlugArticle[0];
            // A side has at most one plug; it goes in a one-element array because
            // ConfigurationMacro holds the plug as an array.
            return new[] { new PlugArticle { ArticleNumber = ending.PlugArticleNumber } };
        }
    }
}
