/*
 * Keeps server addresses, device and player identifiers, a retry count and version strings as
 * public mutable fields on one shared object, which GetInstance creates on first use.
 */
namespace Game.Common.CommonConstants
{
    public class ConstantsManager
    {
        //ゲームサーバーのIPアドレスです。
        public string SERVER_IP = null;

        //支払いサーバー「配布URL」
        public string CHARGE_VERIFY_API = null;

        //Deviceに保存されているpre_test_uuidのValue値です。
        public string PLAYER_DEVICE_ID_VALUE = null;

        //testユーザーの「player_uuid」です。
        public string PLAYER_UUID_VALUE = null;

        //データ配信後、プレイヤーの「player_uuid」を新規作成し継続的にログインを試す回数です。
        public int maxRequestTime;

        //クライアントバージョンを記載しています。
        public string CLIENT_VERSION = null;

        //リソースバージョンを記載しています。
        public string RESOURCE_VERSION = null;

        private static ConstantsManager manager;

        public ConstantsManager()
        {
        }

        /// <summary>
        /// The first call builds the object and later calls return that same one. Its fields stay
        /// null, or zero for maxRequestTime, until some caller assigns them.
        /// </summary>
        public static ConstantsManager GetInstance()
        {
            if (manager == null)
            {
                manager = new ConstantsManager();
            }
            return manager;
        }
    }
}
