using Game.Common.Api.BusinessEntities;
using Game.Util;
using UnityEngine;

namespace Game.Main.MyPage
{
    /// <summary>
    /// Kept on the shared coroutine object from My Page on: once a minute it asks the server for
    /// its time, so the stored server time and the device offset stay current.
    /// </summary>
    public class UpdateSystemInfo : MonoBehaviour
    {
        private const float INTERVAL = 60f;

        void Start()
        {
            InvokeRepeating("Refresh", INTERVAL, INTERVAL);
        }

        private void Refresh()
        {
            BELUpdateSystemInfoLogic logic = gameObject.AddComponent<BELUpdateSystemInfoLogic>();
            logic.shortLoading = false;
            logic.functionDel = (succeed, obj) => DateTimeUtil.SetTimeDifferenceSeconds();
            logic.launch = true;
        }
    }
}
