/*
 * Gives typed access to two 16-pixel bitmap resources through one ResourceManager, created on
 * first use for this assembly's Resources resource set. Each property looks up its image by name
 * and casts it to Bitmap.
 */
namespace jp.co.lordario.Dratanor.App.Core.Properties {
    /// <summary>
    ///   画像リソース(Resources/jp.co.lordario.Dratanor.App.Core.Properties.Resources.resx)を取得する。
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is created once and cached, so later lookups reuse it.
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("jp.co.lordario.Dratanor.App.Core.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap arrowleft_green_16 {
            get {
                // GetObject returns null for a name it does not find, and the cast then yields
                // null instead of throwing.
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("arrowleft_green_16")));
            }
        }
        
        internal static System.Drawing.Bitmap arrowright_green_16 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("arrowright_green_16")));
            }
        }
    }
}
