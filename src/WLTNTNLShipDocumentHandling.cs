using WLContext;
using WLInterfaces;
using WLXmlWrapper;

namespace WLTNTNLModel
{
    /// <summary>
    /// This class implements the IWLShipFlow interface for the carrier TNTNL.
    /// </summary>
    public class WLTNTNLShipDocumentHandling : IWLShipFlow
    {
        #region IWLShipFlow Members        

        /// <summary>
        /// The class holds no resources, so there is nothing to release. Execute does nothing for
        /// this carrier.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// This method implements the protocol to carry out the Ship flow for the carrier:TNTNL
        /// </summary>
        public void Execute()
        {            
        }

        #endregion
    }
}
