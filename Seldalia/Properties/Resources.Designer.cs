namespace Seldalia.Properties
{
    /// <summary>
    /// Obrazy programu z Resources.resx (klasa jak ta, którą tworzy Visual Studio).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Seldalia.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap btn_add_color { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_add_color"); } }
        internal static global::System.Drawing.Bitmap btn_add_color_from_list { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_add_color_from_list"); } }
        internal static global::System.Drawing.Bitmap btn_delete_color { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_delete_color"); } }
        internal static global::System.Drawing.Bitmap btn_find { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_find"); } }
        internal static global::System.Drawing.Bitmap btn_modify_color { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_modify_color"); } }
        internal static global::System.Drawing.Bitmap designbar_design_properties { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("designbar_design_properties"); } }
        internal static global::System.Drawing.Bitmap designbar_zoomin { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("designbar_zoomin"); } }
        internal static global::System.Drawing.Bitmap designbar_zoomout { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("designbar_zoomout"); } }
        internal static global::System.Drawing.Bitmap menu_exit { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("menu_exit"); } }
        internal static global::System.Drawing.Bitmap menu_historia { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("menu_historia"); } }
        internal static global::System.Drawing.Bitmap menu_import_fromfile { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("menu_import_fromfile"); } }
        internal static global::System.Drawing.Bitmap menu_new_design { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("menu_new_design"); } }
        internal static global::System.Drawing.Bitmap menu_new_window { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("menu_new_window"); } }
        internal static global::System.Drawing.Bitmap menu_open { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("menu_open"); } }
        internal static global::System.Drawing.Bitmap menu_properties { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("menu_properties"); } }
        internal static global::System.Drawing.Bitmap menu_redo { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("menu_redo"); } }
        internal static global::System.Drawing.Bitmap menu_save { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("menu_save"); } }
        internal static global::System.Drawing.Bitmap menu_seldalia_about { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("menu_seldalia_about"); } }
        internal static global::System.Drawing.Bitmap menu_undo { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("menu_undo"); } }
        internal static global::System.Drawing.Bitmap print_1set { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("print_1set"); } }
        internal static global::System.Drawing.Bitmap print_2set_land { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("print_2set_land"); } }
        internal static global::System.Drawing.Bitmap print_2set_port { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("print_2set_port"); } }
        internal static global::System.Drawing.Bitmap print_4set { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("print_4set"); } }
        internal static global::System.Drawing.Bitmap print_6set { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("print_6set"); } }
        internal static global::System.Drawing.Bitmap print_layuot { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("print_layuot"); } }
        internal static global::System.Drawing.Bitmap print_next { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("print_next"); } }
        internal static global::System.Drawing.Bitmap print_previous { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("print_previous"); } }
    }
}
