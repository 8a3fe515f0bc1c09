/*
 * Fills the main void slot of the void flow with no work; Execute and Dispose both return at once.
 */
using WLInterfaces;

namespace WLTNTNLModel
{
    public class WLTNTNLVoid : IWLVoidFlow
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
