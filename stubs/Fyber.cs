// Stand-in for the Fyber offer-wall SDK: a plain, small replacement written for this project,
// not the library. The project's FyberManager calls it. The wall opens and closes at once; the
// currency request answers the coins the user earned on the wall since the last request, which
// the host console credits with its `offer N` command.
using UnityEngine;

namespace Fyber
{
    public static class OfferWall
    {
        static int pending;
        // A hidden marker object: when the host resets the engine it is destroyed, and the credit with it.
        static GameObject wallet;

        static void CheckWallet()
        {
            if (wallet != null) return;
            pending = 0;
            wallet = new GameObject("[Fyber]");
            Object.DontDestroyOnLoad(wallet);
        }

        /// <summary>Opens the offer wall; here it closes again at once.</summary>
        public static void Show()
        {
            Debug.Log("[fyber] offer wall opened");
            Debug.Log("[fyber] offer wall closed");
        }

        /// <summary>The coins earned on the wall since the last request (0 if none); resets them.</summary>
        public static int RequestCurrency()
        {
            CheckWallet();
            int coins = pending;
            pending = 0;
            Debug.Log("[fyber] currency request: " + coins + " coins");
            return coins;
        }

        /// <summary>Host: the user earned coins on the offer wall.</summary>
        public static void Credit(int coins)
        {
            if (coins <= 0) return;
            CheckWallet();
            pending += coins;
            Debug.Log("[fyber] user earned " + coins + " coins on the offer wall");
        }
    }
}
