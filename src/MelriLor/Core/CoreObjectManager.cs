/*
 * Gives the program one shared PayloadDownloader and one shared ServiceManager, each made by its
 * property on the first read and handed back on every later read.
 */
namespace MelriLor.Core
{
    /// <summary>
    /// The shared core objects, made when first used.
    /// </summary>
    public static class CoreObjectManager
    {
        private static PayloadDownloader s_downloader;
        private static ServiceManager s_serviceManager;

        public static PayloadDownloader Downloader
        {
            get
            {
                if (s_downloader == null)
                {
                    s_downloader = new PayloadDownloader();
                }
                return s_downloader;
            }
        }

        /// <summary>
        /// Services fetched through this manager keep one instance each, because the same manager
        /// comes back every time.
        /// </summary>
        public static ServiceManager ServiceManager
        {
            get
            {
                if (s_serviceManager == null)
                {
                    s_serviceManager = new ServiceManager();
                }
                return s_serviceManager;
            }
        }
    }
}
