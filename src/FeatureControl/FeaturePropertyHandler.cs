/*
 * Declares FeaturePropertyHandler, whose only method, CDALPSet, takes no arguments and has an
 * empty body.
 */
using Newtonsoft.Json;

namespace FeatureControl
{
    class FeaturePropertyHandler
    {
        public void CDALPSet()
        {

        }
    }
}
