// Stand-in for the store-rating prompt: rating is always possible; showing the prompt only logs it.
using UnityEngine;

namespace RateMePlugin
{
    public class RateMeModule
    {
        static RateMeModule instance;

        public static RateMeModule Instance
        {
            get
            {
                if (instance == null) instance = new RateMeModule();
                return instance;
            }
        }

        public bool isCan = true;

        public void ShowDialogue(bool first, bool second)
        {
            Engine.Print("[rate] prompt shown");
        }
    }
}
