using DG.Tweening;

namespace Game.Main.StoryPage
{
    public partial class SecretDetailDlg
    {
        /// <summary>
        /// Plays the unlock after a successful unlock request: the lock icon fades out and the
        /// locked cover is hidden.
        /// </summary>
        private void PlayOpenLockAnima()
        {
            lockIcon.DOFade(0, 0.5f).OnComplete(() => locked.SetActive(false));
        }
    }
}
