using DSExamCoreUI;
using Xunit;

namespace DSExamCoreUI.Tests
{
    public class EncodingTests
    {
        [Fact]
        public void QuestionPaperAndResultEncryptionRoundTrips()
        {
            string json = "{\"session_id\":\"S-1\",\"QPVersion\":3.1}";
            string cipher = EncryptDecryptCls.Encrypt(json);

            // A cipher equal to its input would let the round trip pass without any encryption.
            Assert.NotEqual(json, cipher);
            Assert.Equal(json, EncryptDecryptCls.Decrypt(cipher));
        }

        [Fact]
        public void ShiftEncodingCarriesItsOffsetAndDecodesBack()
        {
            string encoded = EncryptDecryptCls.ShiftEncode("QN1_Res.json");

            // Only the leading character's range is checked, so any offset from 1 to 9 passes.
            Assert.InRange(encoded[0], '1', '9');
            Assert.Equal("QN1_Res.json", EncryptDecryptCls.ShiftDecode(encoded));
        }
    }
}
