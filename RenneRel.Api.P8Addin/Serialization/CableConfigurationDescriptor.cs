using System.Collections.Generic;

namespace RenneRel.Api.P8Addin.Serialization
{
   /// <summary>
   /// What the server tells of a configuration's cable and of the plug strips at its ends.
   /// </summary>
   public class CableConfigurationDescriptor
   {
      private readonly List<PlugStripDescriptor> _plugStrips = new List<PlugStripDescriptor>();

      public string CablePartNumber { get; set; }
      public string CableType { get; set; }
      public string CableLength { get; set; }
      public int CableWireCount { get; set; }
      public string MaterialNumber { get; set; }

      public List<PlugStripDescriptor> PlugStrips
      {
         get { return _plugStrips; }
      }
   }

   public class PlugStripDescriptor
   {
      public string PartNumber { get; set; }
      public List<PlugDescriptor> Plugs { get; set; }
   }

   /// <summary>
   /// A terminal of a plug strip and the terminals it is connected to.
   /// </summary>
   public class PlugDescriptor
   {
      public PlugDescriptor()
      {
      }

      public PlugDescriptor(string name, List<PlugDescriptor> targetPlugs)
      {
         Name = name;
         TargetPlugs = targetPlugs;
      }

      public string Name { get; set; }
      public List<PlugDescriptor> TargetPlugs { get; set; }
   }
}
