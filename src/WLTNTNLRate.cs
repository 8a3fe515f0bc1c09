/*
 * Runs the main rate step of the rate flow by creating a new WLTNTNLRateTask on each Execute and
 * calling its ExecuteTask; Dispose does nothing.
 */
using WLInterfaces;
using WLCrossCutting;


namespace WLTNTNLModel
{
    public class WLTNTNLRate
        : IWLRateFlow
    {
        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public WLTNTNLRate()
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
            // A new task object per call, so this class keeps nothing between calls.
            WLTNTNLRateTask task = new WLTNTNLRateTask();

            task.ExecuteTask();
        }

        #endregion

    }
}
