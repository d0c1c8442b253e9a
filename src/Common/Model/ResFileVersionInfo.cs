/*
 * Per-file resource version record: name, size, version and hash code, with flags for initial
 * load, needing download, being an asset bundle and tutorial use.
 */
using System;


namespace Game.Common.Model
{
	public class ResFileVersionInfo
	{
        //ファイル名
        public string FileName;

        //ファイルサイズ
        public int Size;

		public int Version;

		public bool InitLoad;

		public bool NeedDownLoad;

		public bool IsAssetBundle;

        //チュートリアルアセットバンドルかどうか
        public bool IsTutorial;

        //ハッシュコード
        public string HashCode;

	}
}
