using WLInterfaces;

namespace WLTNTNLModel
{
    /// <summary>
    /// Ship flow step that hands off to WLTNTNLShipTask.
    /// </summary>
    public class WLTNTNLShip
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
            WLTNTNLShipTask task = new WLTNTNLShipTask();

            task.ExecuteShipTask();
        }

        #endregion
    }
}
