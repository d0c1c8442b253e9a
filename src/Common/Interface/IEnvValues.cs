/*
 * Supplies the server URL, device ID, UUID and current time.
 */
using System;

namespace Game.Common.Interface
{
    public interface IEnvValues
    {
        string GetServerURL();

        string GetDeviceID();

        string GetUUID();

        DateTime GetCurrentTime();
    }
}
