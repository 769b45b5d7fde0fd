namespace FireDetector.Properties
{
    /// <summary>
    /// FormChart에서 사용하는 이미지 리소스를 읽는 강력한 형식의 리소스 class
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// 이 class에서 사용하는 ResourceManager
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("FireDetector.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap Image_Temp
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Image_Temp"); }
        }

        internal static global::System.Drawing.Bitmap Image_Humid
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Image_Humid"); }
        }

        internal static global::System.Drawing.Bitmap Image_CO
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Image_CO"); }
        }
    }
}
