/*
 * Extends a resource file's version info with an IsChanged flag.
 */
namespace Game.Common.Model
{
	public class DownLoadAssetBundleInfo : ResFileVersionInfo
	{
        //サーバとクライアントデのハッシュコードが違う場合
        public bool IsChanged;
	}
}
