using DG.Tweening;

namespace Game.Main.Live
{
    public partial class FeverAnima
    {
        /// <summary>
        /// The banner's exit once it has settled: it fades out and then removes itself.
        /// </summary>
        private void ImageLeave()
        {
            feverImage.DOFade(0, 0.5f).OnComplete(DestroyGameObject);
        }
    }
}
