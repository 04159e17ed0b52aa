using System;

namespace RenneRel.Api.P8Addin.Template
{
   /// <summary>
   /// Contains a collection of templatestrings that are known to the P8Addin.
   /// can be used to query Templates in a P8 Macro File.
   /// </summary>
   public static class KnownTemplateStrings
   {
      /// <summary>
      /// Average database description: Signal
      /// </summary>
      public const string Signal = "Signal";
      /// <summary>
      /// Average database description: Power
      /// </summary>
      public const string Power = "Power";
      /// <summary>
      /// Average database description: Rectangle
      /// </summary>
      public const string Rectangle = "Rectangle";
      /// <summary>
      /// Average database description: D-Sub
      /// </summary>
      public const string DSub = "DSub";
      /// <summary>
      /// Average database description: Free Wire
      /// <note type="note">German database value: "Lose Adern"</note>
      /// </summary>
      public const string FreeWire = "Free Wire";
      /// <summary>
      /// Average database description: PxC.Htp
      /// </summary>
      public const string PxCHtp = "PxC.Htp";
      /// <summary>
      /// Average database description: Pin
      /// </summary>
      public const string Pin = "Pin";
      /// <summary>
      /// Unknown plug type
      /// </summary>
      public const string UnknownPlugType = "Unknown Plug Type";
      /// <summary>
      /// Indicates that the value is unknown.
      /// </summary>     
      public const string Unknown = "Unknown";
   }
}
