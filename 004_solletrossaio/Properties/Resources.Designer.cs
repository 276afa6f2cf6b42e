namespace Autodesk.SOLLETRO.SSA.IO.Properties {
   [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
   [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
   [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
   internal class Resources {
      
      private static global::System.Resources.ResourceManager resourceMan;
      
      private static global::System.Globalization.CultureInfo resourceCulture;
      
      [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
      internal Resources() {
      }
      
      [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
      internal static global::System.Resources.ResourceManager ResourceManager {
         get {
            if (object.ReferenceEquals(resourceMan, null)) {
               global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Autodesk.SOLLETRO.SSA.IO.Properties.Resources", typeof(Resources).Assembly);
               resourceMan = temp;
            }
            return resourceMan;
         }
      }
      
      [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
      internal static global::System.Globalization.CultureInfo Culture {
         get {
            return resourceCulture;
         }
         set {
            resourceCulture = value;
         }
      }
      
      /// <summary>
      ///   Looks up a localized string similar to Error opening Zip File.
      /// </summary>
      internal static string InvalidZipFile {
         get {
            return ResourceManager.GetString("InvalidZipFile", resourceCulture);
         }
      }
      
      /// <summary>
      ///   Looks up a localized string similar to Path Not Found.
      /// </summary>
      internal static string PathNotFound {
         get {
            return ResourceManager.GetString("PathNotFound", resourceCulture);
         }
      }
      
      /// <summary>
      ///   Looks up a localized string similar to Solution File Created using  {0} {1} on {2}.
      /// </summary>
      internal static string SolutionComment {
         get {
            return ResourceManager.GetString("SolutionComment", resourceCulture);
         }
      }
      
      /// <summary>
      ///   Looks up a localized string similar to Unknown error occurred.
      /// </summary>
      internal static string UnknownErrorOccured {
         get {
            return ResourceManager.GetString("UnknownErrorOccured", resourceCulture);
         }
      }
   }
}
