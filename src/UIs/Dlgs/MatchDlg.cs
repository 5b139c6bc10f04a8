/*
 * Runs the opponent-matching dialog. After its entry animation, it cycles random avatars and names
 * under a countdown for a random 2 to 4 seconds, then shows the final opponent. It then plays the
 * exit animation and hands over to the race. The handover registers a camera move whose callback
 * starts the game, swaps the visible layers and dialogs, and resets the player's camera, opponent
 * HP and damage slider.
 */
using System;
using System.Globalization;
using System.Collections;
using DG.Tweening;
using Enums;
using Managers;
using UnityEngine;
using UnityEngine.UI;

namespace UIs.Dlgs
{
    public class MatchDlg : BaseDlg
    {
        [SerializeField] private Text countdown;
        private AvatarInfo selfInfo;
        private AvatarInfo otherInfo;

        [Header("进出场动画")] public Animation anim;
        /// <summary>
        /// The value the countdown falls to before the match resolves; OnShow picks it between 6
        /// and 8 seconds.
        /// </summary>
        private float time;

        public AvatarRoot avatarRoot;

        void Awake()
        {
            selfInfo = new AvatarInfo(transform.Find("Content/SelfContainer"));
            otherInfo = new AvatarInfo(transform.Find("Content/OtherContainer"));
        }
        
        public override void OnShow(object obj)
        {
            time = UnityEngine.Random.Range(6f, 8f);
            countdown.text = "10s";
            base.OnShow(obj);
            DatasInfo.instance.ChangeHeadImg(avatarRoot.headImg, DatasInfo.instance.otherHead);
            avatarRoot.nameText.text = "??";
            anim.Play("CenterIn");
            // WaitMatch starts only after AnimListener reports that CenterIn has finished.
            StartCoroutine(UIManager.instance.AnimListener(anim, "CenterIn", () =>
            {
                StartCoroutine(WaitMatch());
            }));
         }

        private IEnumerator WaitMatch()
        {
            yield return null;
            float maxTime = 10;
            // maxTime starts at 10. With time = 7, the loop runs for about 3 seconds and the label
            // shows 9s, 8s and 7s, ending at 6s once maxTime drops just below 7.
            while (maxTime >= time)
            {
                // Random.Range with int bounds excludes the upper bound, so head indices 0 to 19
                // are picked.
                DatasInfo.instance.ChangeHeadImg(avatarRoot.headImg, UnityEngine.Random.Range(0, 20));
                DatasInfo.instance.ChangeName(avatarRoot.nameText);
                maxTime -= Time.deltaTime;
                countdown.text = Math.Floor(maxTime).ToString(CultureInfo.InvariantCulture) + "s";
                yield return null;
            }
            SoundManager.instance.Play(SoundId.MatchAvatar);
            DatasInfo.instance.ChangeHeadImg(avatarRoot.headImg, DatasInfo.instance.otherHead);
            avatarRoot.nameText.text = DatasInfo.instance.nickName;
            // The matched opponent stays on screen for 1.5 seconds before the exit animation
            // starts.
            yield return new WaitForSeconds(1.5f);
            anim.Play("CenterOut");
            StartCoroutine(UIManager.instance.AnimListener(anim, "CenterOut", () =>
            {

                // The lambda is handed to mCameraMove with CameraState.End. The UI swap and player
                // setup below run as soon as mCameraMove returns.
                PlayerControl.instance.mCameraMove(() =>
                {
                    PlayerControl.instance.uiPlayerCamera.SetActive(false);
                    EnemyPool.instance.aiMoveBool = true;
                    // In the teaching case, RunDlg's countdown is flagged to go before StartGame
                    // is called.
                    if (AppData.instance.teachingBool)
                    {
                        RunDlg.instance.runCountDown.goTimeBool = true;
                    }

                    RunDlg.instance.StartGame();
                }, CameraState.End);

                UIManager.instance.HideLayer<MainLayer>(false);
                UIManager.instance.HideDlg<MatchDlg>(false);
                UIManager.instance.ShowDlg<RunDlg>();
                RunDlg.instance.runMatch.Init();
                UIManager.instance.ShowDlg<LoadingDlg>();
                
                PlayerControl.instance.Init(false);
                PlayerControl.instance.Recovery();
                PlayerControl.instance.mCamera.gameObject.SetActive(true);
                PlayerControl.instance.otherHp = 0;
                PlayerControl.instance.otherHpMax = 0;
                PlayerControl.instance.DAMAGE_REDUCESlider.gameObject.SetActive(false);
            }));
        }

        public class AvatarInfo
        {
            public Image avatar;
            public Text nameText;

            public AvatarInfo(Transform root)
            {
                // Find returns null for a missing path, so a changed hierarchy makes GetComponent
                // throw here during Awake.
                avatar = root.Find("Mask/Avatar").GetComponent<Image>();
                nameText = root.Find("Name").GetComponent<Text>();
            }
        }
    }
}
