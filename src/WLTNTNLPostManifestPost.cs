/*
 * Fills the post-manifest slot of the manifest-post flow with no work; Execute and Dispose both
 * return at once.
 */
using WLInterfaces;

namespace WLTNTNLModel
{
    public class WLTNTNLPostManifestPost : IWLManifestPostFlow
    {
        #region Dispose

        public void Dispose()
        {

        }

        #endregion

        #region Execute

        public void Execute()
        {

        }

        #endregion
    }
}
