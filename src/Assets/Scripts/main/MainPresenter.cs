/*
 * Works out the progress summary for the main screen. It walks the pack list in order, adding up
 * the completion ratios of playable packs until it reaches the first pack that cannot be played.
 * The last playable pack is the one shown. Its index and ratio go to the view, with the sum
 * averaged over all packs. For example, with four packs where the first two are playable at 1 and
 * 0.5 and the third is not, it shows pack 1 at 0.5 and an overall value of 1.5 / 4 = 0.375.
 */
using UnityEngine;

namespace Assets.Scripts.main
{
    class MainPresenter
    {

        /// <summary>
        /// View that receives the computed progress; set once by the constructor.
        /// </summary>
        private UIMain uimain;
        internal void onStart()
        {
            float progressSum = 0;
            int maxPackCount = Singleton<GameModel>.Instance.PuzzlePackList.Count;
            int showPackIndex = 0;
            for (int i = 0; i < maxPackCount; i++)
            {
                PuzzlePack pack = Singleton<GameModel>.Instance.PuzzlePackList[i];
                if (!pack.CanPlay)
                {
                    showPackIndex = i - 1;
                    break;
                }
                else
                {
                    // When every pack is playable, the loop never breaks, so the last pack becomes
                    // the one shown.
                    if (i == maxPackCount - 1)
                    {
                        showPackIndex = i;
                    }
                }
                progressSum += pack.CompletedRadio;
            }

            float packProgress = Singleton<GameModel>.Instance.PuzzlePackList[showPackIndex].CompletedRadio;

            uimain.ShowPackProgress(showPackIndex, packProgress, progressSum / maxPackCount);
        }

        public MainPresenter(UIMain uiMain)
        {
            uimain = uiMain;
        }
    }
}
