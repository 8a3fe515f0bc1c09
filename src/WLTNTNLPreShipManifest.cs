/*
 * An IWLShipFlow whose Dispose and Execute both do nothing, so running it has no effect.
 */
using WLInterfaces;
using WLCrossCutting;
using WLEnumerators;
using WLContext;
using WLEDIGenerator;
using WLEntityModel;
using WLXmlWrapper;

namespace WLTNTNLModel
{
    public class WLTNTNLPreShipManifest : IWLShipFlow
    {
        public void Dispose()
        {
        }

        public void Execute()
        {
        }
    }
}
