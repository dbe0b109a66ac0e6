// Stand-in for AdMob (Google's ad service): an ad request, built with the test devices to serve.

using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public sealed class AdRequest
    {
        private readonly List<string> testDevices;

        private AdRequest(List<string> testDevices)
        {
            this.testDevices = testDevices;
        }

        public sealed class Builder
        {
            private readonly List<string> testDevices = new List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(new List<string>(testDevices));
            }
        }
    }
}
