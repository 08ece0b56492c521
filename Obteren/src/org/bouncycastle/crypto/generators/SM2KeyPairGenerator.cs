/*
 * Generates SM2 key pairs with the inherited EC key-pair logic under the service name SM2KeyGen,
 * narrowing the range accepted for the private value.
 */
namespace org.bouncycastle.crypto.generators
{
    [global::IKVM.Attributes.SourceFile("org/bouncycastle/crypto/generators/SM2KeyPairGenerator.java")]
    public class SM2KeyPairGenerator : global::org.bouncycastle.crypto.generators.ECKeyPairGenerator
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SM2KeyPairGenerator() : base("SM2KeyGen")
        {
        }

        /// <summary>
        /// True when bi1 is below 1 or at least bi2 − 2, so only 1 to bi2 − 3 passes; with bi2 =
        /// 11, values 1 through 8 are kept.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override bool isOutOfRangeD(global::java.math.BigInteger bi1, global::java.math.BigInteger bi2)
        {
            bool res = bi1.compareTo(global::org.bouncycastle.math.ec.ECConstants.ONE) < 0 || bi1.compareTo(bi2.subtract(global::org.bouncycastle.util.BigIntegers.TWO)) >= 0;
            return res;
        }
    }
}
