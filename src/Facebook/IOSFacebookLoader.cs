/*
 * Gives the base loader its iOS IFacebook by getting an IOSFacebook component from
 * FBComponentFactory.
 */
using UnityEngine;

namespace Facebook
{
    public class IOSFacebookLoader : FB.CompiledFacebookLoader
    {
        protected override IFacebook fb
        {
            get
            {
                return FBComponentFactory.GetComponent<IOSFacebook>();
            }
        }

        public IOSFacebookLoader()
        {
        }
    }
}
