/*
 * Gives typed, static access to bitmaps embedded in the "ProduceStatistic.ProduceaStat" resource
 * set. Each image property asks the shared ResourceManager for the object under its key and casts
 * it to Bitmap. The manager is created on first use and then cached in a static field. Lookups use
 * the Culture property, and when that is left null the current UI culture applies. Property names
 * and resource keys are the same text, including the non-ASCII names.
 */
namespace ProduceStatistic
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    [DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class ProduceaStat
    {
        /// <summary>
        /// This is null until Culture is set; passing null to GetObject makes ResourceManager fall
        /// back to the thread's current UI culture.
        /// </summary>
        private static CultureInfo resourceCulture;
        /// <summary>
        /// Created on the first read of ResourceManager; every later read returns this same
        /// instance.
        /// </summary>
        private static ResourceManager resourceMan;

        internal ProduceaStat()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// GetObject returns null for a missing key, so this property then returns null. A stored
        /// object that is not a Bitmap throws InvalidCastException at the cast.
        /// </summary>
        internal static Bitmap Excel
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("Excel", resourceCulture);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                // This lazy check has no lock, so concurrent first reads can each build a manager,
                // and the last assignment is kept.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name must match the embedded resources name in this assembly. If it
                    // does not, the failure surfaces as MissingManifestResourceException on the
                    // first GetObject call, not here.
                    resourceMan = new ResourceManager("ProduceStatistic.ProduceaStat", typeof(ProduceaStat).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The Snap11 to Snap15 properties differ only in the key they pass to GetObject.
        /// </summary>
        internal static Bitmap Snap11
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("Snap11", resourceCulture);
            }
        }

        internal static Bitmap Snap12
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("Snap12", resourceCulture);
            }
        }

        internal static Bitmap Snap13
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("Snap13", resourceCulture);
            }
        }

        internal static Bitmap Snap14
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("Snap14", resourceCulture);
            }
        }

        internal static Bitmap Snap15
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("Snap15", resourceCulture);
            }
        }

        /// <summary>
        /// The property name and the key string are identical, so renaming the resource means
        /// changing both.
        /// </summary>
        internal static Bitmap 保存
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("保存", resourceCulture);
            }
        }

        internal static Bitmap 打开
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("打开", resourceCulture);
            }
        }

        internal static Bitmap 打印设置
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("打印设置", resourceCulture);
            }
        }

        internal static Bitmap 打印预览1
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("打印预览1", resourceCulture);
            }
        }

        /// <summary>
        /// The key is case-sensitive by default, so "exit" must match the resource entry exactly.
        /// </summary>
        internal static Bitmap exit
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("exit", resourceCulture);
            }
        }

        internal static Bitmap printer
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("printer", resourceCulture);
            }
        }

        /// <summary>
        /// This is a separate entry from the lowercase "exit" above, and the two keys can hold
        /// different images.
        /// </summary>
        internal static Bitmap 退出
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("退出", resourceCulture);
            }
        }
    }
}
