/*
 * With FB's implementation cleared, a new IOSFacebookLoader must set FB.FacebookImpl to the
 * IOSFacebook on UnityFacebookSDKPlugin within 0.1 seconds and print the hand-over line.
 */
using Facebook;
using UnityEngine;
using Xunit;

public class FacebookTests : PhoneTest
{
	[Fact]
	public void TheIOSLoaderHandsItsImplementationToTheSharedLoader()
	{
		FB.FacebookImpl = null;
		Phone phone = new Phone();
		new GameObject("FacebookLoader").AddComponent<IOSFacebookLoader>(); // as the engine starts it
		phone.Wait(0.1f);

		Assert.Same(GameObject.Find("UnityFacebookSDKPlugin").GetComponent<IOSFacebook>(), FB.FacebookImpl);
		Assert.Contains("[facebook] loader hands IOSFacebook to FB", Printed);
	}
}
