/*
 * Runs the pre-rate step of the rate flow. Execute calls a private helper that creates a new
 * WLTNTNLPreRateTask and runs its ExecutePreRateTasks, so each call uses a new task object.
 * Dispose does nothing.
 */
using WLInterfaces;
using WLCrossCutting;

namespace WLTNTNLModel
{
    public class WLTNTNLPreRate
        : IWLRateFlow
    {
        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public WLTNTNLPreRate()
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
            ExecutePreRateTask();
        }

        #endregion

        #region Private Methods

        private void ExecutePreRateTask()
        {
            WLTNTNLPreRateTask task = new WLTNTNLPreRateTask();

            task.ExecutePreRateTasks();
        }
        #endregion
    }
}
