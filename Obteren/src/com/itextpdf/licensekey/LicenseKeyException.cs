/*
 * Defines the unchecked exception that the license-key code throws, together with the message
 * texts callers pass into it. Every problem is raised as this one type, so callers can tell cases
 * apart only by the message text. Messages containing {0} must be formatted before use, as
 * InfoExtraction does with MessageFormatUtil.format and a tag or attribute name. Some of these
 * constants have identical literal copies elsewhere, so a change to the wording here does not
 * carry over to those copies.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace com.itextpdf.licensekey
{
	[SourceFile("LicenseKeyException.java")]
	[Serializable]
	public class LicenseKeyException : RuntimeException
	{
		/// <summary>
		/// Fixes the Java serialization identity of the class; changing it makes instances
		/// serialized under the old value unreadable.
		/// </summary>
		private const long serialVersionUID = 6878446161271116909;

		/// <summary>
		/// CertificateWorker builds its own message from this same text and appends the description
		/// and the cause's message to it.
		/// </summary>
		public const string invalidPublicKeyMessage = "Invalid public key.";

		/// <summary>
		/// InfoExtraction passes an identical literal and fills {0} with the missing tag name.
		/// </summary>
		public const string noLicenseTagElementMessage = "Licensee element does not contain element with tag: {0}.";

		public const string noLicenseAttributeMessage = "Licensee element does not contain attribute with name: {0}.";

		public const string noLicenseeElementMessage = "Licensee element was not found.";

		public const string noProductAttributeMessage = "Product element doesn't contain attribute with name: {0}.";

		public const string noProductTagElementMessage = "Product element doesn't contain element with tag: {0}.";

		public const string featureNotFoundMessage = "One or more features was not found.";

		public const string corruptedSignatureMessage = "Signature was corrupted.";

		public const string corruptedLicenseFileMessage = "License file was corrupted.";

		public const string loadingLicenseIsExpiredMessage = "License being loaded is expired";

		public const string licenseExpiredMessage = "Loaded License has expired.";

		public const string productLicenseExpiredMessage = "License for product has expired.";

		public const string productNotFoundMessage = "Product was not found.";

		public const string signatureDecodingErrorMessage = "Signature decoding error.";

		public const string wrongVersionMessage = "Product requires different version than contained in license file.";

		public const string licenseNotLoadedMessage = "License file not loaded.";

		/// <summary>
		/// Needs one argument for {0} before it is thrown, otherwise the placeholder appears
		/// literally.
		/// </summary>
		public const string licenseProductNotLoadedMessage = "No license loaded for product {0}. Please use LicenseKey.loadLicense(...) to load one.";

		public const string certificateNotFoundMessage = "Certificate not found.";

		public const string wrongPlatformMessage = "Product requires different platform than contained in license file.";

		public const string incompatibleType = "The license type of the add-on product needs to be the same as the core license.";

		public const string incompatibleDeployment = "The deployment types must be the same for every add-on and iText core license.";

		public const string incompatibleLicenses = "The license info of already loaded license doesn't match the new one.";

		public const string standaloneLicenseMessage = "This is a standalone license and an only be used in the standalone application.";

		public const string iText5LicenseMessage = "This is an iText 5 license. If you need an iText 7 license, please contact our sales department. If you want to use this license, please use iText 5.";

		/// <summary>
		/// Ends in a colon and a space, so the underlying issue's text can be appended directly.
		/// </summary>
		public const string iText5LicenseIncorrectlyLoadedMessage = "This license is not an iText 7 license. While trying to verify if this is an iText 5 license, the following issue arose: ";

		public const string unableToSendStrictEvent = "Unable to send strict volume event";

		/// <summary>
		/// Stores only the message and attaches no cause, so a caller that wraps another failure
		/// has to fold that failure's text into the message.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			17,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseKeyException(string message) : base(message)
		{
		}
		
		/// <summary>
		/// Serialization constructor that lets the [Serializable] exception be rebuilt from
		/// SerializationInfo.
		/// </summary>
		[HideFromJava]
		protected LicenseKeyException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
