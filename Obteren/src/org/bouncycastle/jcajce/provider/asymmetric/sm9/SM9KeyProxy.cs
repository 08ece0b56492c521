/*
 * Serialized form of an SM9 key that carries only a public/private flag and the encoded key bytes.
 * On deserialization it rebuilds a live key through the SM9 KeyFactorySpi: private keys as PKCS#8
 * and public keys as X.509 SubjectPublicKeyInfo. The rebuild is reached either by the Java-style
 * readResolve or by the .NET IObjectReference.GetRealObject. GetRealObject runs readResolve only
 * when the object's exact type is SM9KeyProxy.
 */
namespace org.bouncycastle.jcajce.provider.asymmetric.sm9
{
    #region Namespace Imports
    
    using global::System;
    using global::System.Runtime.CompilerServices;
    using global::System.Security;
    using global::System.Runtime.Serialization;
    using global::java.io;
    using global::java.lang;
    using global::java.security;
    using global::java.security.spec;
    using global::org.bouncycastle.util;

    #endregion
    
    [global::System.Serializable]
    [global::IKVM.Attributes.ImplementsAttribute(new string[] {"java.io.Serializable"})]
    internal class SM9KeyProxy : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable, global::System.Runtime.Serialization.IObjectReference
    {
        #region Fields
        
        // Streams written under a different value will not deserialize into this class.
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static)]
        private const long serialVersionUID = (long)1L;
        
        // Selects the decoding path in readResolve: true means PKCS8EncodedKeySpec, false means
        // X509EncodedKeySpec.
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private bool isPrivate;
        
        // Stored as the reference passed in; the constructor makes no copy, so the caller must not
        // change the array afterwards.
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private byte[] encoded;
        #endregion
        #region Constructors
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal SM9KeyProxy(bool isPrivate, byte[] encoded) 
        {
            this.isPrivate = isPrivate;
            this.encoded = encoded;
        }
        #endregion

        #region Methods
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.io.ObjectStreamException" })]
        private object readResolve() /* throws ObjectStreamException */
        {
            // The key factory validates the encoding, so a corrupted or truncated byte array fails
            // here rather than producing a broken key.
            try
            {
                var keyFact = new global::org.bouncycastle.jcajce.provider.asymmetric.sm9.KeyFactorySpi();
                if (this.isPrivate)
                    return keyFact.engineGeneratePrivate((global::java.security.spec.KeySpec)new global::java.security.spec.PKCS8EncodedKeySpec(this.encoded));
                else
                    return keyFact.engineGeneratePublic((global::java.security.spec.KeySpec)new global::java.security.spec.X509EncodedKeySpec(this.encoded));
            }
            catch (global::java.lang.Exception e)
            {
                // Any decoding failure becomes an invalid-object exception whose message keeps the
                // underlying cause, for example "unable to reconstruct SM9 key: " followed by the
                // factory's message.
                throw global::org.bouncycastle.util.Exceptions.invalidObjectException(new global::java.lang.StringBuilder().append("unable to reconstruct SM9 key: ").append(e.getMessage()).toString(), e);
            }
        }
        #endregion
        
        /// <summary>
        /// Get an object for the target type, given the information held here
        /// for the serialization in <paramref name="context"/>.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The context.</param>
        [global::IKVM.Attributes.HideFromJavaAttribute]
        [global::System.Security.SecurityCritical]
        protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            // Writes the serializable fields, isPrivate and encoded, into info through the runtime
            // helper.
            global::ikvm.@internal.Serialization.writeObject(this, info);
        }

        [global::IKVM.Attributes.HideFromJavaAttribute]
        void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo p0, global::System.Runtime.Serialization.StreamingContext p1)
        {
            // Forwards to the virtual method so that a subclass override also applies when the
            // call arrives through the interface.
            this.GetObjectData(p0, p1);
        }

        [global::IKVM.Attributes.HideFromJavaAttribute]
        protected SM9KeyProxy(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            // Restores isPrivate and encoded from info; the real key is built later, in
            // GetRealObject.
            global::ikvm.@internal.Serialization.readObject(this, info);
        }

        /// <summary>
        /// Called after the object has been deserialized to allow replacing the deserialized
        /// with another instance.
        /// </summary>
        /// <param name="context">The streaming context.</param>
        /// <returns>The object to substitute for <c>this</c> when deserialization is complete.</returns>
        [global::IKVM.Attributes.HideFromJavaAttribute]
        [global::System.Security.SecurityCritical]
        object global::System.Runtime.Serialization.IObjectReference.GetRealObject(global::System.Runtime.Serialization.StreamingContext context)
        {
            // A subclass instance is returned as-is, without the key-factory rebuild.
            return GetType() == typeof(global::org.bouncycastle.jcajce.provider.asymmetric.sm9.SM9KeyProxy) ? readResolve() : this;
        }
    }
}
