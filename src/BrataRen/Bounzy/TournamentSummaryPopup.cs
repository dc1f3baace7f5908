/*
 * Shows the player's result from last week's tournament: name, rank, star count and either a badge
 * or a chest, under a rotating light with a dedicated sound effect. Everything is filled in
 * OnMenuWillAppear; OnMenuDidDisappear stops the light and resumes music, and the OK or back
 * button clears the "highest_badge_earned" flag and presents the Main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace BrataRen.Bounzy
{
    public class TournamentSummaryPopup : MenuSystem.Menu
    {
        [SerializeField] private GameObject _light;
        [SerializeField] private TextMeshProUGUI _username;
        [SerializeField] private TextMeshProUGUI _rank;
        [SerializeField] private TextMeshProUGUI _starCount;
        [SerializeField] private Button _okButton;
        [SerializeField] private Button shareButton;
        [SerializeField] private GameObject BadgePrefab;

        [SerializeField] private GameObject _chest;

        private TournamentUserData _player;
        private bool _hasBadge;

        GameObject _badge;
        void Start()
        {
            shareButton.onClick.AddListener(OnShareButtonClicked);
        }

        private void OnShareButtonClicked()
        {
            AnalyticsUtils.SendUIEvent("share_open", "tournament_info_menu");
            GameServices.GetAudioService().PlayEffect("uitap");
            GameServices.GetDB().SetString("sharescreen", "chesthuntend", true);
            _menuManager.PresentMenu(MenuSystem.MenuType.Share);
        }

        internal override void OnMenuWillAppear()
        {
            _player = GameServices.GetTournamentService().GetPlayerLastWeek();
            // A badge value of 0 means no badge, so a missing player and a zero badge both count
            // as none.
            _hasBadge = (_player != null) && (_player.Badge != 0);
            // Removing before adding keeps the OK handler to a single subscription across repeated
            // appearances.
            _okButton.onClick.RemoveListener(OnClose);
            _okButton.onClick.AddListener(OnClose);

            if (_player != null)
            {
                _username.text = PlayerUtils.GetGame().player.tournamentPlayerName;
                _rank.text = _player.Rank.ToString();
                _starCount.text = _player.StarCount.ToString();

                if (_hasBadge)
                {
                    // A badge left from an earlier appearance is destroyed before a new one is
                    // made.
                    if (_badge != null) Destroy(_badge);
                    _badge = Instantiate(BadgePrefab);
                    // Setting position while unparented and then parenting with worldPositionStays
                    // false makes (0, 135) the badge's local position inside this menu.
                    _badge.transform.position = new Vector3(0, 135, _badge.transform.position.z);

                    _badge.transform.SetParent(transform, false);

                    _badge.GetComponent<BadgeViewController>().Init(_player.Badge);
                }
                else
                {
                    _chest.SetActive(true);
                }

                GameServices.GetTournamentService().UpdatePlayerProfileData();

                // The light turns once every 40 seconds; the tween is cancelled in
                // OnMenuDidDisappear.
                LeanTween.rotateAround(_light, Vector3.forward, -360, 40f).setRepeat(999);
            }

            // Music stays paused while the summary is shown and is resumed in OnMenuDidDisappear.
            GameServices.GetAudioService().PauseMusic();
            GameServices.GetAudioService().PlayEffect("tournamentscreen");
            base.OnMenuWillAppear();
        }

        internal override void OnMenuDidDisappear()
        {
            LeanTween.cancel(_light);
            base.OnMenuDidDisappear();

            GameServices.GetAudioService().PlayMusic();
        }

        internal override void Present(System.Action onComplete)
        {
            onComplete();
        }

        private void OnClose()
        {
            GameServices.GetDB().SetBool("highest_badge_earned", false, true);

            _menuManager.PresentMenu(MenuSystem.MenuType.Main);
        }

        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();
            OnClose();
        }
    }
}
