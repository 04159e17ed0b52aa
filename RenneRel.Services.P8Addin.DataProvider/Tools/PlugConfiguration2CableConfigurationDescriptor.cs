/*
 * Converts a plug configuration into a cable configuration descriptor. It first translates the
 * configuration into a macro configuration, then rebuilds the terminal-to-terminal wiring for each
 * cable end. Translate runs the steps in a fixed order: it collects the terminals for each side,
 * adds the cross-side links from wires, and adds the same-side links from bridges. Finally, each
 * present plug becomes a strip that lists its terminals and their targets. The left and right
 * dictionaries, keyed by terminal index, are the state that the private static helpers fill and
 * read in turn.
 */
#region Using Directives

using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

using Quadato.Core.Api.P8;
using Quadato.Core.Api.P8MacroConfig;
using Quadato.Core.DataBase.Mappings.Ordering;

using RenneRel.Api.P8Addin.Serialization;
using RenneRel.Api.P8Macro.DataProvider.Translators;

#endregion

namespace RenneRel.Services.P8Addin.DataProvider.Tools
{
    public class PlugConfiguration2CableConfigurationDescriptor
    {
        #region Nested Types

        /// <summary>
        /// Holds one terminal's name and the names of the terminals it connects to. Bridge links
        /// are added only when the name is not already present, but wire links are added as they
        /// come.
        /// </summary>
        private class TerminalConnection
        {
            private readonly string _name;
            private readonly List<string> _connections = new List<string>();
              
            public TerminalConnection(string name)
            {
                _name = name;
            }

            public List<string> Connections
            {
                get
                {
                    return _connections;
                }
            }

            public string Name
            {
                get
                {
                    return _name;
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Debug.Assert is compiled only into debug builds, so the null check does not run in
        /// release builds.
        /// </summary>
        public PlugConfiguration2CableConfigurationDescriptor(PlugConfiguration plugConfiguration)
        {
            Debug.Assert(plugConfiguration != null);
            _plugConfiguration = plugConfiguration;
        }

        #endregion

        ~PlugConfiguration2CableConfigurationDescriptor()
        {
            _plugConfiguration = null;
        }

        #region Public Methods

        /// <summary>
        /// The order matters. The wire and bridge steps look up terminals by index in the
        /// dictionaries that getTerminals fills, and they throw KeyNotFoundException for any index
        /// it did not register.
        /// </summary>
        public CableConfigurationDescriptor Translate()
        {
            PlugConfiguration2ConfigurationMacro plugConfiguration2ConfigurationMacro = new PlugConfiguration2ConfigurationMacro(_plugConfiguration);
            ConfigurationMacro dataUsedByMacroGenerator = plugConfiguration2ConfigurationMacro.Translate();

            Dictionary<int, TerminalConnection> leftTerminals = new Dictionary<int, TerminalConnection>();
            Dictionary<int, TerminalConnection> rightTerminals = new Dictionary<int, TerminalConnection>();

            getTerminals(dataUsedByMacroGenerator, leftTerminals, rightTerminals);

            getDirectTerminalConnections(dataUsedByMacroGenerator, leftTerminals, rightTerminals);

            // Bridges join terminals on the same side, so each side's bridges run against that
            // side's dictionary only.
            getBridgedTerminalConnections(leftTerminals, dataUsedByMacroGenerator.LeftBridges);

            getBridgedTerminalConnections(rightTerminals, dataUsedByMacroGenerator.RightBridges);

            CableConfigurationDescriptor cableConfigurationDescriptor = new CableConfigurationDescriptor();

            // Part number and type get the same prefixed value, e.g. article "123" becomes
            // "TALSANIA.123".
            string cableNumber = P8_PREFIX + dataUsedByMacroGenerator.CableArtNumber;

            cableConfigurationDescriptor.CablePartNumber = cableNumber;
            cableConfigurationDescriptor.CableType = cableNumber;
            // The invariant culture keeps '.' as the decimal separator whatever the server
            // culture, so a length of 2.5 becomes "2.5" and not "2,5".
            cableConfigurationDescriptor.CableLength = dataUsedByMacroGenerator.CableLength.ToString(NumberFormatInfo.InvariantInfo);
            cableConfigurationDescriptor.CableWireCount = dataUsedByMacroGenerator.Wires.Length;
            cableConfigurationDescriptor.MaterialNumber = dataUsedByMacroGenerator.ConfigurationMaterialNumber;

            // Only the first plug article on each side becomes a strip. A null or empty list adds
            // nothing, so the result holds zero, one or two strips.
            if (hasPlug(dataUsedByMacroGenerator.LeftPlug))
                cableConfigurationDescriptor.PlugStrips.Add(getPlugStripDescriptor(dataUsedByMacroGenerator.LeftPlug[0], leftTerminals));

            if (hasPlug(dataUsedByMacroGenerator.RightPlug))
                cableConfigurationDescriptor.PlugStrips.Add(getPlugStripDescriptor(dataUsedByMacroGenerator.RightPlug[0], rightTerminals));

            return cableConfigurationDescriptor;
        }
        #endregion

        private const string P8_PREFIX = "TALSANIA.";

        /// <summary>
        /// Creates one PlugDescriptor per terminal in the dictionary, with one target per connected
        /// name. For example, terminal "1" linked to "A" and "B" gives plug "1" with targets "A"
        /// and "B". Plugs follow the dictionary's enumeration order.
        /// </summary>
        private static PlugStripDescriptor getPlugStripDescriptor(PlugArticle plug, Dictionary<int, TerminalConnection> terminalConnections)
        {
            // Initializing a new PlugStripDescriptor
            PlugStripDescriptor plugStripDescriptor = new PlugStripDescriptor();
            plugStripDescriptor.Plugs = new List<PlugDescriptor>();
            plugStripDescriptor.PartNumber = plug.ArticleNumber;

            // For each TerminalConnection we need to add a new PlugDescriptor to the PlugStripDescriptor,
            foreach (TerminalConnection terminalConnection in terminalConnections.Values)
            {
                PlugDescriptor plugDescriptor = new PlugDescriptor(terminalConnection.Name, new List<PlugDescriptor>());
                plugStripDescriptor.Plugs.Add(plugDescriptor);

                // and add all Connections to targetPlugs of the new PlugDescriptor
                foreach (string connection in terminalConnection.Connections)
                    plugDescriptor.TargetPlugs.Add(new PlugDescriptor(connection, new List<PlugDescriptor>()));
            }
            return plugStripDescriptor;
        }

        /// <summary>
        /// Links the two terminals of each bridge to each other by name, skipping names already
        /// present, so a repeated bridge adds nothing new. Both bridge indexes must already be
        /// registered; a bridged terminal that no wire touches makes the indexer throw.
        /// </summary>
        private static void getBridgedTerminalConnections(IDictionary<int, TerminalConnection> terminals, IEnumerable<Bridge> bridges)
        {
            foreach (Bridge bridge in bridges)
            {
                TerminalConnection firstTerminalConnection = terminals[bridge.FirstTerminalIndex];
                TerminalConnection secondTerminalConnection = terminals[bridge.SecondTerminalIndex];

                if (!firstTerminalConnection.Connections.Contains(secondTerminalConnection.Name)) firstTerminalConnection.Connections.Add(secondTerminalConnection.Name);
                if (!secondTerminalConnection.Connections.Contains(firstTerminalConnection.Name)) secondTerminalConnection.Connections.Add(firstTerminalConnection.Name);
            }

        }

        /// <summary>
        /// Links every left terminal of a wire to every right terminal, in both directions. For
        /// example, a wire with left indexes {0,1} and right index {5} gives 0→5, 1→5, 5→0 and 5→1,
        /// stored as names. These links are not deduplicated, so two wires joining the same pair
        /// list the name twice.
        /// </summary>
        private static void getDirectTerminalConnections(ConfigurationMacro dataUsedByMacroGenerator, IDictionary<int, TerminalConnection> leftTerminals, IDictionary<int, TerminalConnection> rightTerminals)
        {
            foreach (MacroWire macroWire in dataUsedByMacroGenerator.Wires)
            {
                foreach (int leftTerminalIndex in macroWire.LeftTerminalsIndexs)
                {
                    TerminalConnection terminalConnection = leftTerminals[leftTerminalIndex];
                    foreach (int rightTerminalIndex in macroWire.RightTerminalsIndexs)
                    {
                        TerminalConnection connectedTerminalConnection = rightTerminals[rightTerminalIndex];
                        terminalConnection.Connections.Add(connectedTerminalConnection.Name);
                    }
                }

                foreach (int rightTerminalIndex in macroWire.RightTerminalsIndexs)
                {
                    TerminalConnection terminalConnection = rightTerminals[rightTerminalIndex];
                    foreach (int leftTerminalIndex in macroWire.LeftTerminalsIndexs)
                    {
                        TerminalConnection connectedTerminalConnection = leftTerminals[leftTerminalIndex];
                        terminalConnection.Connections.Add(connectedTerminalConnection.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Registers each terminal index that any wire uses, once per side, and names it from the
        /// macro's terminal collection at that index. If a side's terminal collection is null, that
        /// side's dictionary stays empty.
        /// </summary>
        private static void getTerminals(ConfigurationMacro dataUsedByMacroGenerator, IDictionary<int, TerminalConnection> leftTerminals, IDictionary<int, TerminalConnection> rightTerminals)
        {
            foreach (MacroWire macroWire in dataUsedByMacroGenerator.Wires)
            {
                if (dataUsedByMacroGenerator.LeftTerminals != null)
                    foreach (int leftTerminalIndex in macroWire.LeftTerminalsIndexs)
                    {
                        // Several wires can share a terminal; the first wire that references an
                        // index creates its entry.
                        if (leftTerminals.ContainsKey(leftTerminalIndex))
                            continue;

                        Terminal terminal = dataUsedByMacroGenerator.LeftTerminals[leftTerminalIndex];
                        TerminalConnection terminalConnection = new TerminalConnection(terminal.TerminalName);
                        leftTerminals.Add(leftTerminalIndex, terminalConnection);
                    }


                if (dataUsedByMacroGenerator.RightTerminals != null)
                    foreach (int rightTerminalIndex in macroWire.RightTerminalsIndexs)
                    {
                        if (rightTerminals.ContainsKey(rightTerminalIndex))
                            continue;

                        Terminal terminal = dataUsedByMacroGenerator.RightTerminals[rightTerminalIndex];
                        TerminalConnection terminalConnection = new TerminalConnection(terminal.TerminalName);
                        rightTerminals.Add(rightTerminalIndex, terminalConnection);
                    }
            }
        }

        /// <summary>
        /// A null list and an empty list both count as having no plug.
        /// </summary>
        private static bool hasPlug(ICollection<PlugArticle> articles)
        {
            return articles != null && articles.Count > 0;
        }

        /// <summary>
        /// Set in the constructor and read only by Translate.
        /// </summary>
        private PlugConfiguration _plugConfiguration;
    }
}
