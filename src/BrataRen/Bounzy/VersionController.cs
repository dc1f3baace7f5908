/*
 * Writes the app version and build number, joined by a dash, into a text on start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    public class VersionController : MonoBehaviour
    {
        [SerializeField]
        private Text versionText;

        private void Start()
        {
            versionText.text = "Build: " + AppSettings.version + "-" + AppSettings.buildNumber;
        }
    }
}
