// Stand-in for Amazon.CognitoIdentity.CognitoAWSCredentials (package AWSSDK.CognitoIdentity),
// which the package registry does not serve. An identity pool is a sign-in service that can't be
// had here, so this stand-in holds the pool and region and refuses to hand out credentials: every
// AWS call signed with it fails the way an unreachable identity pool does.
using Amazon;
using Amazon.Runtime;

namespace Amazon.CognitoIdentity
{
    public class CognitoAWSCredentials : AWSCredentials
    {
        public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region)
        {
            this.identityPoolId = identityPoolId;
            this.region = region;
        }

        private readonly string identityPoolId;

        private readonly RegionEndpoint region;

        public override ImmutableCredentials GetCredentials()
        {
            throw new AmazonClientException("No credentials: the identity pool " + identityPoolId + " in " + region.SystemName + " cannot be reached.");
        }
    }
}
