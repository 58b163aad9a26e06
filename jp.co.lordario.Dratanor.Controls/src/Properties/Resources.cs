/*
 * Gives typed access to the assembly's embedded resources. It provides a lazily created
 * ResourceManager for the resource set named after this class, an optional culture override, and a
 * Bitmap property for the delete_x_16_h image.
 */
namespace jp.co.lordario.Dratanor.Controls.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直してください。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is created on first access and cached in the static field, so later
                // calls return the same instance.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name passed here must match the embedded resource's name, or
                    // lookups fail at runtime.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("jp.co.lordario.Dratanor.Controls.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   すべて同じリソース ルックアップが、このリソース クラスへの対応が
        ///   現在のスレッドの CurrentUICulture プロパティを使用しています。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                // Setting this value affects every lookup made through this class, such as
                // delete_x_16_h.
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   (Bitmap タイプの) ローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap delete_x_16_h {
            get {
                // Passes resourceCulture, which may be null, so the ResourceManager's own culture
                // fallback applies. A missing entry yields null, and the cast throws if the stored
                // object is not a Bitmap.
                object obj = ResourceManager.GetObject("delete_x_16_h", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
