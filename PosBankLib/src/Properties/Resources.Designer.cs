namespace PosBankLib.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("PosBankLib.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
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

        internal static string strSuccessful
        {
            get
            {
                return ResourceManager.GetString("strSuccessful", resourceCulture);
            }
        }

        internal static string errIntekResp12
        {
            get
            {
                return ResourceManager.GetString("errIntekResp12", resourceCulture);
            }
        }

        internal static string errIntekResp34
        {
            get
            {
                return ResourceManager.GetString("errIntekResp34", resourceCulture);
            }
        }

        internal static string errIntekResp50
        {
            get
            {
                return ResourceManager.GetString("errIntekResp50", resourceCulture);
            }
        }

        internal static string errIntekResp51
        {
            get
            {
                return ResourceManager.GetString("errIntekResp51", resourceCulture);
            }
        }

        internal static string errIntekResp54
        {
            get
            {
                return ResourceManager.GetString("errIntekResp54", resourceCulture);
            }
        }

        internal static string errIntekResp55
        {
            get
            {
                return ResourceManager.GetString("errIntekResp55", resourceCulture);
            }
        }

        internal static string errIntekResp56
        {
            get
            {
                return ResourceManager.GetString("errIntekResp56", resourceCulture);
            }
        }

        internal static string errIntekResp58
        {
            get
            {
                return ResourceManager.GetString("errIntekResp58", resourceCulture);
            }
        }

        internal static string errIntekResp61
        {
            get
            {
                return ResourceManager.GetString("errIntekResp61", resourceCulture);
            }
        }

        internal static string errIntekResp65
        {
            get
            {
                return ResourceManager.GetString("errIntekResp65", resourceCulture);
            }
        }

        internal static string errIntekResp99
        {
            get
            {
                return ResourceManager.GetString("errIntekResp99", resourceCulture);
            }
        }

        internal static string errPos
        {
            get
            {
                return ResourceManager.GetString("errPos", resourceCulture);
            }
        }

        internal static string errTerminalID
        {
            get
            {
                return ResourceManager.GetString("errTerminalID", resourceCulture);
            }
        }
    }
}
