/*
 * Round-trips text through SecurityHelper's Encrypt and Decrypt and checks its two digests against
 * the standard values for "abc".
 */
using Xunit;

public class SecurityHelperTests
{
    [Fact]
    public void EncryptThenDecryptWithTheSameKeyGivesTheTextBack()
    {
        string secret = SecurityHelper.Encrypt("步数 12345", "key");
        Assert.NotEqual("步数 12345", secret);
        Assert.Equal("步数 12345", SecurityHelper.Decrypt(secret, "key"));
    }

    [Fact]
    public void DecryptWithAWrongKeyGivesTheInputBack()
    {
        string secret = SecurityHelper.Encrypt("步数 12345", "key");
        // With a wrong key, Decrypt hands back its input unchanged instead of throwing.
        Assert.Equal(secret, SecurityHelper.Decrypt(secret, "other"));
    }

    [Fact]
    public void HashesOfAKnownInput()
    {
        // SHA256 comes back as Base64 and MD5 as lowercase hex.
        Assert.Equal("E+IoVn6CSfzlMzfyXXlw3jvWirJlNCTHuPn9BeM8rt8=", SecurityHelper.SHA256("abc"));
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", SecurityHelper.MD5("abc"));
    }
}
