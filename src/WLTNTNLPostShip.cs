using WLInterfaces;

namespace WLTNTNLModel
{
    /// <summary>
    /// Post-ship flow step that hands off to WLTNTNLPostShipTask.
    /// </summary>
    public class WLTNTNLPostShip
        : IWLShipFlow
    {
        #region Public Methods

        ///<summary>
        ///Clean up
        ///</summary>
        public void Dispose()
        { }

        ///<summary>
        ///Asset that shipment is processed right the first time
        ///</summary>
        public void Execute()
        {
            // A fresh task per call, so no state is shared across shipments.
            WLTNTNLPostShipTask task = new WLTNTNLPostShipTask();
            task.ExecutePostShipTask();
        }

        #endregion
    }
}
