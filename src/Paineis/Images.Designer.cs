namespace SELTEZA.Paineis {
    /// <summary>
    ///   A strongly-typed resource class for the built-in image library that the Projecto
    ///   constructor loads (Images.resx; it ships with no images).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Images {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Images() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SELTEZA.Paineis.Images", typeof(Images).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
