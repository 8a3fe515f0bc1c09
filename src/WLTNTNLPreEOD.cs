/*
 * Fills the pre-end-of-day slot of the API manifest flow. Execute forwards to ExecuteTask, which
 * does no work, and Dispose does nothing either.
 */
using WLInterfaces;
using WLEnumerators;
using WLXmlWrapper;
using WLApiDataContract;
using WLContext;
using WLException;
using WLEntityModel;
using WLCrossCutting;

namespace WLTNTNLModel
{
    public class WLTNTNLPreEOD : IWLApiManifestPostFlow
    {
        #region Dispose

        public void Dispose()
        {

        }

        #endregion

        #region Execute

        public void Execute()
        {

            ExecuteTask();
        }

        #region Task

        private void ExecuteTask()
        {

        }
        #endregion

        #endregion
    }
}
