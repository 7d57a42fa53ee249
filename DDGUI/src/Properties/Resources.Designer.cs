namespace DD.GUI.Properties
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("DD.GUI.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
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

        private static System.Drawing.Icon blankIcon;

        /// <summary>
        /// The images are not in the repository (Resources.resx is empty): a blank 16x16 image
        /// stands in for each one.
        /// </summary>
        private static System.Drawing.Icon BlankIcon
        {
            get
            {
                return blankIcon ?? (blankIcon = System.Drawing.Icon.FromHandle(new System.Drawing.Bitmap(16, 16).GetHicon()));
            }
        }

        internal static System.Drawing.Icon Add
        {
            get
            {
                object obj = ResourceManager.GetObject("Add", resourceCulture);
                return (System.Drawing.Icon)obj ?? BlankIcon;
            }
        }

        internal static System.Drawing.Icon Checked
        {
            get
            {
                object obj = ResourceManager.GetObject("Checked", resourceCulture);
                return (System.Drawing.Icon)obj ?? BlankIcon;
            }
        }

        internal static System.Drawing.Bitmap Close
        {
            get
            {
                object obj = ResourceManager.GetObject("Close", resourceCulture);
                return (System.Drawing.Bitmap)obj ?? new System.Drawing.Bitmap(16, 16);
            }
        }

        internal static System.Drawing.Icon delete
        {
            get
            {
                object obj = ResourceManager.GetObject("delete", resourceCulture);
                return (System.Drawing.Icon)obj ?? BlankIcon;
            }
        }

        internal static System.Drawing.Icon Empty
        {
            get
            {
                object obj = ResourceManager.GetObject("Empty", resourceCulture);
                return (System.Drawing.Icon)obj ?? BlankIcon;
            }
        }

        internal static System.Drawing.Icon Exclude
        {
            get
            {
                object obj = ResourceManager.GetObject("Exclude", resourceCulture);
                return (System.Drawing.Icon)obj ?? BlankIcon;
            }
        }

        internal static System.Drawing.Icon FKeyTriangle
        {
            get
            {
                object obj = ResourceManager.GetObject("FKeyTriangle", resourceCulture);
                return (System.Drawing.Icon)obj ?? BlankIcon;
            }
        }

        internal static System.Drawing.Icon ForeignKey
        {
            get
            {
                object obj = ResourceManager.GetObject("ForeignKey", resourceCulture);
                return (System.Drawing.Icon)obj ?? BlankIcon;
            }
        }

        internal static System.Drawing.Icon key
        {
            get
            {
                object obj = ResourceManager.GetObject("key", resourceCulture);
                return (System.Drawing.Icon)obj ?? BlankIcon;
            }
        }

        internal static System.Drawing.Icon MoveDown
        {
            get
            {
                object obj = ResourceManager.GetObject("MoveDown", resourceCulture);
                return (System.Drawing.Icon)obj ?? BlankIcon;
            }
        }

        internal static System.Drawing.Icon MoveUp
        {
            get
            {
                object obj = ResourceManager.GetObject("MoveUp", resourceCulture);
                return (System.Drawing.Icon)obj ?? BlankIcon;
            }
        }

        internal static System.Drawing.Icon transparent
        {
            get
            {
                object obj = ResourceManager.GetObject("transparent", resourceCulture);
                return (System.Drawing.Icon)obj ?? BlankIcon;
            }
        }

        internal static System.Drawing.Icon Triangle
        {
            get
            {
                object obj = ResourceManager.GetObject("Triangle", resourceCulture);
                return (System.Drawing.Icon)obj ?? BlankIcon;
            }
        }

        internal static System.Drawing.Icon TriangleKey
        {
            get
            {
                object obj = ResourceManager.GetObject("TriangleKey", resourceCulture);
                return (System.Drawing.Icon)obj ?? BlankIcon;
            }
        }

        internal static System.Drawing.Icon UnChecked
        {
            get
            {
                object obj = ResourceManager.GetObject("UnChecked", resourceCulture);
                return (System.Drawing.Icon)obj ?? BlankIcon;
            }
        }
    }
}
