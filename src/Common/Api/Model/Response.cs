/*
 * Base reply envelope: a string code, a reason and an error flag, plus static integer status
 * constants.
 */
using Game.Api.Model.PlayerSignIn;

namespace Game.Common.Api.Model
{
    public class Response
    {
        public static int CODE_SUCCESS = 1;
        public static int CODE_ERROR;

        public string code;
        public string reason;
        public bool is_error;
    }
}
