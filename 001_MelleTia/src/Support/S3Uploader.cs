/*
 * Uploads local files to and downloads them from Amazon S3, using credentials from a Cognito
 * identity pool in the APSouth1 region. The constructor builds the client and transfer utility
 * that every other method shares. Uploads are public-read and return an address assembled from
 * table strings, the bucket name and the file name, or null on failure.
 */
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.S3.Transfer;
using System;
using System.Windows.Forms;
using Amazon;
using System.Linq;
using System.Threading.Tasks;
using System.IO.Compression;
using Amazon.CognitoIdentity;

namespace Support
{
    class S3Uploader
    {
        IAmazonS3 s3Client;
        TransferUtility transferUtility;
        /// <summary>
        /// Base bucket name; each call appends a table string and a suffix, or a fixed table
        /// string, to it.
        /// </summary>
        string bucketName = StringTable.GetString2(16370);
     
        public S3Uploader()
        {
            try
            {
                string identityPoolId = StringTable.GetString2(16401);
                CognitoAWSCredentials credentials = new CognitoAWSCredentials(identityPoolId, Amazon.RegionEndpoint.APSouth1);
                s3Client = new AmazonS3Client(credentials, Amazon.RegionEndpoint.APSouth1);
                transferUtility = new TransferUtility(s3Client);
            }
            catch (Exception ex)
            {
                // On failure the fields stay null, so the uploads end in their catch and return
                // null, while the downloads throw to the caller.
                DialogResult result = MessageBox.Show(ex.ToString());
            }
        }

        public async Task<String> UploadFileAsync(String filePath, String suffix)
        {
            try
            {
                // With no Key set, the transfer utility names the object after the file, matching
                // the file name in the returned address.
                var fileTransferUtilityRequest = new TransferUtilityUploadRequest
                {
                    BucketName = bucketName + StringTable.GetString2(16339) + suffix, 
                    FilePath = filePath,
                    CannedACL = S3CannedACL.PublicRead
                };

                await transferUtility.UploadAsync(fileTransferUtilityRequest);
                // The file name is the last backslash segment, e.g. "C:\data\a.txt" gives "a.txt".
                return StringTable.GetString2(29459) + bucketName + StringTable.GetString2(16339) + suffix + StringTable.GetString2(28152) + filePath.Split('\\').Last();


            }
            catch (Exception)
            {
                // Any failure, including a missing client, yields null, so callers must check for
                // null before using the address.
                return null;

            }
        }



        public async Task<String> UploadFileWithKeyAsync(String filePath, String keyPrefix)
        {
            try
            {
                // The key here is the prefix, a table string and the file name, and the returned
                // address is built from the same parts.
                var fileTransferUtilityRequest = new TransferUtilityUploadRequest
                {
                    BucketName = bucketName + StringTable.GetString2(29532), 
                    FilePath = filePath,
                    Key = keyPrefix + StringTable.GetString2(26134) + filePath.Split('\\').Last(),
                    CannedACL = S3CannedACL.PublicRead
                };

                await transferUtility.UploadAsync(fileTransferUtilityRequest);
                return StringTable.GetString2(29459) + bucketName + StringTable.GetString2(29532) + keyPrefix + StringTable.GetString2(26134) + filePath.Split('\\').Last();


            }
            catch (Exception)
            {
                // As in UploadFileAsync, failure yields null instead of an address.
                return null;

            }
        }


        public Task DownloadFileAsync(string filePath, string suffix, string key)
        {
            // The download's task is returned, so the caller can await the file and see its errors.
            return transferUtility.DownloadAsync(filePath, bucketName + StringTable.GetString2(16339) + suffix, key);
        }

        /// <summary>
        /// Blocks until the file is written; errors go to the caller.
        /// </summary>
        public void DownloadFile(string filePath, string suffix, string key)
        {
            transferUtility.Download(filePath, bucketName + StringTable.GetString2(16339) + suffix, key);
        }

    }
}
