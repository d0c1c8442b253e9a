/*
 * Startup settings: server address, version and bundle file paths, cache-clearing and tutorial
 * flags, and local CSV root.
 */
namespace Game.Common.Model
{
	public class ParameterData
	{
		public string ipAddress;

		public string versionFilePath;
        public string assetbundleFilePath;

        public bool IsCachingClear;

        public bool IsTutorial;

        public string LOCAL_CSV_ROOT_PATH;
	}
}
