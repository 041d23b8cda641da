// Stand-in for Google Play Games' PlayGamesPlatform: Activate logs; Social.Active stays the engine's
// default platform (sign-in succeeds, reports log).
using UnityEngine;

namespace GooglePlayGames
{
    public static class PlayGamesPlatform
    {
        public static void Activate()
        {
            Debug.Log("PlayGames: activated");
        }
    }
}
