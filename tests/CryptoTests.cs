/*
 * Checks that Crypto.Decrypt_API_Data restores exactly what Crypto.Encrypt_API_Data produced, and
 * that the encrypted text differs from the input.
 */
using MelleTia;
using Xunit;

namespace Tests
{
    public class CryptoTests
    {
        [Fact]
        public void ApiDataRoundTripsThroughTheSettingsFileKeys()
        {
            string body = "{\"mobile\":\"9000000001\",\"password\":\"secret\"}";

            string sent = Crypto.Encrypt_API_Data(body);

            Assert.NotEqual(body, sent);
            Assert.Equal(body, Crypto.Decrypt_API_Data(sent));
        }
    }
}
