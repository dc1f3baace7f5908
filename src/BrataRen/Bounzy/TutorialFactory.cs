/*
 * Loads a tutorial list from a JSON text resource. Create always uses Data/tutorial, while
 * ReCreateForAbTest takes any resource path, so a different list can replace the default. Each
 * call deserializes new objects.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public static class TutorialFactory
    {
        public static TutorialData[] Create()
        {
            TextAsset tutorialJson = Resources.Load<TextAsset>("Data/tutorial");

            TutorialData[] tutorial = JsonConvert.DeserializeObject<TutorialData[]>(tutorialJson.text);

            return tutorial;
        }

        public static TutorialData[] ReCreateForAbTest(string path)
        {
            TextAsset tutorialJson = Resources.Load<TextAsset>(path);

            TutorialData[] tutorial = JsonConvert.DeserializeObject<TutorialData[]>(tutorialJson.text);

            return tutorial;
        }
    }
}
