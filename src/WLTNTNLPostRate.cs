/*
 * Runs the post-rate step of the rate flow by creating a new WLTNTNLPostRateTask on each Execute
 * and calling its ExecuteTask; Dispose does nothing.
 */
using WLInterfaces;
using WLCrossCutting;


namespace WLTNTNLModel
{
    public class WLTNTNLPostRate
        : IWLRateFlow
    {
        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public WLTNTNLPostRate()
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Dispose support cleanup
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Executor
        /// </summary>
        public void Execute()
        {
            // A new task object per call, so this class holds no state between Execute calls.
            WLTNTNLPostRateTask task = new WLTNTNLPostRateTask();

            task.ExecuteTask();
        }

        #endregion

    }
}
