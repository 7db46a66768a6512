/*
 * Holds one route string, decoded once when the class is first used.
 */
using UnityEngine;

namespace Rooster
{
    public class HTTPRoutes {
        public static string GET_FRIEND_LIST = EncryptManager.decode("FhwIXBJLEAcCGxIbCw==");
    }
}
