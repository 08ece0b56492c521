/*
 * Represents a named bookmark start in the element tree. Each mark carries a name, text, the name
 * it was created with, a display name and table-of-contents data. A name is stored as given, or
 * with makeSafe it is cleaned into letters, digits and underscores, at most 40 characters, and not
 * starting with a digit. Equality and hashing use only name and text, so two marks with the same
 * pair match whatever their display names or TOC fields. newName draws random "_Toc" names from
 * one Random shared by all instances, and ElementMarkEnd points back at a mark to close it.
 */
namespace net.obteren.document.element {
	[System.Serializable]
	public partial class ElementMark : net.obteren.document.element.Element {
		/// <summary>
		/// ElementMarkEnd.isMatch compares this field, and equals and hashCode use it together with
		/// text, so renaming a mark with setName changes its hash while it sits in a hashed
		/// collection.
		/// </summary>
		internal string name;
		/// <summary>
		/// Both name constructors set this to an empty string rather than null, so equals and
		/// hashCode can call methods on it.
		/// </summary>
		internal string text;
		// The name as the template gave it, before any renaming, and the name shown for it.
		internal string originalName;
		internal string displayName;
		// The TOC level of the heading the mark names, and whether it is in a sequence TOC.
		internal int tocLevel;
		internal bool inSequenceToc;

		/// <summary>
		/// Both statics are created once in the static constructor and shared by every instance;
		/// random feeds only newName.
		/// </summary>
		private static net.obteren.env.Logger log;
		private static java.util.Random random;

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void __clinit() {
		}
		
		public virtual void setOriginalName(string name) {
			originalName = name;
		}
		
		/// <summary>
		/// Cleans a name in order: trim, keep letters and digits, turn spaces into underscores and
		/// drop everything else, prefix 'N' when what is left parses as an int, strip leading
		/// digits, then cut to 40 characters. Example: ' 12 Main Title! ' trims and filters to
		/// '12_Main_Title', which does not parse, loses '12' and ends as '_Main_Title'; '123'
		/// parses and becomes 'N123'. The warning compares against the trimmed input, so trimming
		/// alone logs nothing.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
		26, 104, 102, 107, 104, 104, 104, 130, 101, 105, 
		226, 56, 230, 77, 108, 255, 3, 69, 226, 60, 
		129, 119, 202, 124, 105, 127, 31
		})]
		private string makeBookmarkSafeName(string @string) {
			@string = global::java.lang.String.instancehelper_trim(@string);
			java.lang.StringBuffer result = new java.lang.StringBuffer();
			for (int i = 0; i < @string.Length; ++i) {
				int c = @string[i];
				if (global::java.lang.Character.isLetterOrDigit((char)c)) {
					result.append((char)c);
				}
				else if (c == ' ') {
					result.append('_');
				}
			}
			try {
				// A digit run too long for an int, such as '99999999999', throws here and gets no
				// 'N'. The loop below then strips every digit, leaving an empty name.
				global::java.lang.Integer.parseInt(result.ToString());
				result.insert(0, 'N');
			}
			catch (System.Exception ) {
			}
			// Leading digits are only left when parsing failed, as in '12_Main'; after an 'N'
			// prefix the first character is a letter.
			while (result.length() > 0 && global::java.lang.Character.isDigit(result.charAt(0))) {
				result.deleteCharAt(0);
			}
			string r = result.length() <= 40 ? result.ToString() : result.substring(0, 40);
			if (!@string.Equals(r)) {
				log.warn("The bookmark \'" + @string + "\' was renamed \'" + r + "\' due to Word naming requirements");
			}
			return r;
		}
		
		/// <summary>
		/// Copies name, originalName, text and displayName from src; sharing the string references
		/// is fine because strings are immutable.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
		63, 105, 108, 108, 108, 108
		})]
		public ElementMark(net.obteren.document.element.ElementMark src) : base(src) {
			name = @src.name;
			setOriginalName(@src.originalName);
			text = @src.text;
			displayName = @src.displayName;
		}
		
		/// <summary>
		/// Returns a new mark through the copy constructor, whatever copyProps and copyBody say.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)164)]
		public virtual net.obteren.document.element.ElementMark duplicate(int copyProps, int copyBody) {
			return new net.obteren.document.element.ElementMark(this);
		}
		
		/// <summary>
		/// Yields '_Toc' followed by a number from 0 to 2147483646; because the number is random,
		/// two calls can return the same name.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)51)]
		public static string newName() {
			return "_Toc" + random.nextInt(int.MaxValue);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
		10, 104, 103, 103, 107
		})]
		public ElementMark(string name) : base() {
			this.name = name;
			setOriginalName(name);
			text = "";
		}
		
		/// <summary>
		/// With makeSafe set, the cleaned name is stored both as name and as originalName, so
		/// originalName then holds the renamed form rather than the raw input.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
		159, 126, 130, 104, 108, 103, 103, 107
		})]
		public ElementMark(string name, bool makeSafe) {
			if (makeSafe) {
				name = this.makeBookmarkSafeName(name);
			}
			this.name = name;
			setOriginalName(name);
			text = "";
		}
		
		/// <summary>
		/// Two marks are equal when both name and text match; original name, display name and TOC
		/// fields are ignored. A null name or text on obj throws.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
		80, 104, 130, 103
		})]
		public override bool equals(object obj) {
			return obj is net.obteren.document.element.ElementMark && ((net.obteren.document.element.ElementMark)obj).name.Equals(name) && ((net.obteren.document.element.ElementMark)obj).text.Equals(text);
		}
		
		/// <summary>
		/// XORs the two string hashes, which agrees with equals; a mark whose name and text are
		/// equal strings hashes to 0.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)146)]
		public override int hashCode() {
			return global::java.lang.String.instancehelper_hashCode(name) ^ global::java.lang.String.instancehelper_hashCode(text);
		}
		
		public override string queryableName() {
			return "marks";
		}
		
		public override int getType() {
			return TYPE_MARK;
		}
		
		public virtual string getName() {
			return name;
		}
		
		public virtual void setName(string name) {
			this.name = name;
		}
		
		public virtual string getOriginalName() {
			return originalName;
		}
		
		public virtual string getDisplayName() {
			return displayName;
		}
		
		public virtual void setDisplayName(string name) {
			displayName = name;
		}
		
		public virtual string getText() {
			return text;
		}
		
		public virtual void setText(string text) {
			this.text = text;
		}
		
		public virtual void setTocLevel(int tocLevel) {
			this.tocLevel = tocLevel;
		}
		
		public virtual int getTocLevel() {
			return tocLevel;
		}
		
		public virtual void setInSequenceToc(bool inSequenceToc) {
			this.inSequenceToc = inSequenceToc;
		}
		
		public virtual bool isInSequenceToc() {
			return inSequenceToc;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)268)]
		public override string toString() {
			return "{mark:" + name + "; " + text + "}";
		}
		
		/// <summary>
		/// Forwards to duplicate, so a caller holding a base Element gets a typed ElementMark copy.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.LineNumberTable((ushort)23)]
		public override net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2) {
			return duplicate(i1, i2);
		}
		
		/// <summary>
		/// Runs before the class is first used, creating the class logger and the single Random
		/// behind newName.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
		159, 166, 143
		})]
		static ElementMark() {
			log = net.obteren.env.Logger.getLogger(ikvm.@internal.ClassLiteral<net.obteren.document.element.ElementMark>.Value);
			random = new java.util.Random();
		}
		
		[global::IKVM.Attributes.HideFromJava]
		protected ElementMark(System.Runtime.Serialization.SerializationInfo gINFO, System.Runtime.Serialization.StreamingContext gCONTEXT) : base(gINFO, gCONTEXT) {
		}
	}
}
