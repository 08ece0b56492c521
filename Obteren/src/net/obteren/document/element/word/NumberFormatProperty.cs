/*
 * Stores one list-numbering style as an integer code and turns numbers into label text in that
 * style. The string constructor and getDocxNumType map codes to and from DOCX names, and
 * parseRtfNumType and getRtfNumType do the same for RTF numeric codes. Neither mapping is fully
 * reversible, so a round trip can change the style. Both formatNumber overloads dispatch to
 * toAlphabetic, toRoman and toArabicAbjad, which return plain digits for zero or negative input.
 * Equality and hashing use the code alone.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

namespace net.obteren.document.element.word
{
  [Implements(new string[] {"java.io.Serializable"})]
  [Serializable]
  public sealed class NumberFormatProperty : java.lang.Object, java.io.Serializable.__Interface, ISerializable
  {
    public const int FORMAT_OTHER = 0;
    public const int FORMAT_BULLET = 1;
    public const int FORMAT_DECIMAL = 2;
    public const int FORMAT_DECIMAL_ZERO = 3;
    public const int FORMAT_LOWER_LETTER = 4;
    public const int FORMAT_LOWER_ROMAN = 5;
    public const int FORMAT_NONE = 6;
    public const int FORMAT_UPPER_LETTER = 7;
    public const int FORMAT_UPPER_ROMAN = 8;
    public const int FORMAT_ARABIC_ABJAD = 9;
    // Shared instance, built in the static constructor with FORMAT_NONE and exposed through
    // DEFAULT_NUMBER_FORMAT.
    internal static NumberFormatProperty defaultNumberFormat;
    [Modifiers(Modifiers.Private | Modifiers.Final)]
    private int value;
    // Twenty-eight letters used in table order by toArabicAbjad.
    private static char[] abjad;

    // Formats num for a raw code without an instance. Unlike the instance overload, FORMAT_NONE,
    // FORMAT_BULLET and FORMAT_OTHER all reach the default branch here.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {102, 159, 7, 137, 142, 137, 142, 159, 3, 137, 108})]
    public static string formatNumber(int format, int num)
    {
      switch (format)
      {
        // Zero padding pads to two digits: 5 gives "05" and 12 gives
        // "12".
        case 3:
          // Negative numbers get no pad, so -3 stays "-3".
          return (num >= 0 && num < 10 ? "0" : "") + java.lang.Integer.toString(num);
        case 4:
          return NumberFormatProperty.toAlphabetic(num);
        case 5:
          return NumberFormatProperty.toRoman(num);
        case 7:
          return java.lang.String.instancehelper_toUpperCase(NumberFormatProperty.toAlphabetic(num));
        case 8:
          return java.lang.String.instancehelper_toUpperCase(NumberFormatProperty.toRoman(num));
        case 9:
          return NumberFormatProperty.toArabicAbjad(num);
        default:
          // Passes TRAP.trap whether the code was anything other than FORMAT_DECIMAL, then falls
          // back to plain digits for every unlisted code.
          net.obteren.env.TRAP.trap(format != 2);
          return java.lang.Integer.toString(num);
      }
    }

    // Matches only an object of the exact same runtime type holding the same code, and hashCode
    // returns that code, so equal instances hash alike.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {160, 248, 100, 98, 113, 130, 135, 110, 130})]
    public override bool equals(object o)
    {
      NumberFormatProperty formatProperty = this;
      if (this == o)
        return true;
      if (o == null || formatProperty.GetType() != (object) o.GetType())
        return false;
      NumberFormatProperty other = (NumberFormatProperty) o;
      return this.value == other.value;
    }

    public override int hashCode()
    {
      return this.value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {13, 104, 103})]
    public NumberFormatProperty(int value) : base()
    {
      this.value = value;
    }

    // Labels use a repeat-the-letter scheme: 1 to 26 give a to z, 27 gives "aa" and 28 gives "bb".
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {160, 146, 100, 137, 102, 116, 100, 105, 136})]
    public static string toAlphabetic(int num)
    {
      if (num <= 0)
        return java.lang.Integer.toString(num);
      java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
      // Chosen once, so every character the loop writes is this letter, one copy per started block
      // of 26. For 28, 27 % 26 = 1 picks 'b', and the loop runs at 28 and 2, giving "bb".
      int letter = (ushort) (97 + (num - 1) % 26);
      while (num > 0)
      {
        stringBuffer.insert(0, (char) letter);
        num += -26;
      }
      return stringBuffer.toString();
    }

    // Writes lowercase numerals from the lowest decimal place upward, filling buffer from its end
    // backward. The thousands place has no five-symbol, so its largest handled digit is 4, written
    // "mmmm". That limits input to 1 through 4999, and the longest result, 4888, takes 16 of the
    // 20 slots.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {160, 176, 108, 137, 123, 118, 104, 99, (byte) 227, 69, 107, 113, 102, 109, 131, 101, 101, 107, (byte) 204, 107, (byte) 195, 106, 111, 107, 141, 100, (byte) 235, 40, (byte) 242, 91})]
    public static string toRoman(int num)
    {
      if (num <= 0 || num >= 5000)
        return java.lang.Integer.toString(num);
      char[] ones = new char[4]{'i', 'x', 'c', 'm'};
      char[] fives = new char[3]{'v', 'l', 'd'};
      char[] buffer = new char[20];
      int pos = 19;
      int remaining = num;
      int place = 0;
      while (remaining > 0)
      {
        int digit = (short) (remaining % 10);
        // Writing runs backward, so for a 9 the next place's one-symbol goes down first and digit
        // becomes 1 to add this place's one-symbol before it. At place 1 this gives "xc".
        if (digit == 9)
        {
          buffer[pos--] = ones[place + 1];
          digit = 1;
        }
        // Below the thousands, a 4 becomes the five-symbol with one one-symbol in front, as in
        // "iv". At the thousands place, four 'm's are written instead.
        if (digit == 4)
        {
          if (place >= 3)
          {
            while (digit-- > 0)
              buffer[pos--] = ones[3];
          }
          else
          {
            buffer[pos--] = fives[place];
            digit = 1;
          }
        }
        // For 5 to 8, the ones are written before the five-symbol, which lands to their left: 7
        // gives "vii".
        bool hasFive = digit >= 5;
        digit = digit % 5;
        while (digit-- > 0)
          buffer[pos--] = ones[place];
        if (hasFive)
          buffer[pos--] = fives[place];
        ++place;
        remaining /= 10;
      }
      // pos sits one before the leftmost written character. Tracing 1994 gives "mcmxciv".
      return java.lang.String.instancehelper_substring(java.lang.String.newhelper(buffer), pos + 1);
    }

    // Picks the table letter at (num - 1) mod 28 and repeats it once per pass through the table.
    // For num 30, index reduces from 29 to 1 and count ends at 2, so the second table letter is
    // written twice.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {160, 232, 133, 98, 105, 100, 140, 102, 104, 112})]
    public static string toArabicAbjad(int num)
    {
      if (num <= 0)
        return java.lang.Integer.toString(num);
      int index = num + -1;
      int count = 1;
      for (; index >= NumberFormatProperty.abjad.Length; index -= NumberFormatProperty.abjad.Length)
        ++count;
      java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
      while (count-- > 0)
        stringBuilder.append(NumberFormatProperty.abjad[index]);
      return stringBuilder.toString();
    }

    // Case-sensitive match on DOCX numbering names. Any other name is reported through TRAP.trap
    // and stored as FORMAT_OTHER.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {21, 136, 109, 108, 109, 108, 109, 108, 109, 108, 109, 108, 109, 105, 109, 105, 109, 105, 109, 138, 101, 135})]
    public NumberFormatProperty(string type)
      : base()
    {
      if (java.lang.String.instancehelper_equals(type, "decimal"))
        this.value = 2;
      else if (java.lang.String.instancehelper_equals(type, "decimalZero"))
        this.value = 3;
      else if (java.lang.String.instancehelper_equals(type, "bullet"))
        this.value = 1;
      else if (java.lang.String.instancehelper_equals(type, "lowerLetter"))
        this.value = 4;
      else if (java.lang.String.instancehelper_equals(type, "lowerRoman"))
        this.value = 5;
      else if (java.lang.String.instancehelper_equals(type, "none"))
        this.value = 6;
      else if (java.lang.String.instancehelper_equals(type, "upperLetter"))
        this.value = 7;
      else if (java.lang.String.instancehelper_equals(type, "upperRoman"))
      {
        this.value = 8;
      }
      else
      {
        if (java.lang.String.instancehelper_equals(type, "arabicAbjad"))
        {
          this.value = 9;
          return;
        }
        net.obteren.env.TRAP.trap();
        this.value = 0;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {52, 104, 108})]
    public NumberFormatProperty(NumberFormatProperty src)
      : base()
    {
      this.value = src.value;
    }

    public int getValue()
    {
      return this.value;
    }

    // Here FORMAT_NONE still yields digits, and FORMAT_DECIMAL_ZERO always prepends a zero, so 12
    // gives "012" where the static overload gives "12". Bullet and other codes trap and fall back
    // to digits.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {71, 159, 16, 137, 142, 137, 142, 159, 3, 169, 137, 101})]
    public string formatNumber(int num)
    {
      switch (this.value)
      {
        case 2:
        case 6:
          return java.lang.Integer.toString(num);
        case 3:
          return "0" + java.lang.Integer.toString(num);
        case 4:
          return NumberFormatProperty.toAlphabetic(num);
        case 5:
          return NumberFormatProperty.toRoman(num);
        case 7:
          return java.lang.String.instancehelper_toUpperCase(NumberFormatProperty.toAlphabetic(num));
        case 8:
          return java.lang.String.instancehelper_toUpperCase(NumberFormatProperty.toRoman(num));
        case 9:
          return NumberFormatProperty.toArabicAbjad(num);
        default:
          net.obteren.env.TRAP.trap();
          return java.lang.Integer.toString(num);
      }
    }

    // Inverse of the string constructor for codes 1 to 9. Other codes are written as "decimal" and
    // so read back as FORMAT_DECIMAL.
    public string getDocxNumType()
    {
      switch (this.value)
      {
        case 1:
          return "bullet";
        case 2:
          return "decimal";
        case 3:
          return "decimalZero";
        case 4:
          return "lowerLetter";
        case 5:
          return "lowerRoman";
        case 6:
          return "none";
        case 7:
          return "upperLetter";
        case 8:
          return "upperRoman";
        case 9:
          return "arabicAbjad";
        default:
          return "decimal";
      }
    }

    // Maps RTF codes 0, 1, 2, 3, 4, 23 and 255 to decimal, upper Roman, lower Roman, upper letter,
    // lower letter, bullet and none. All other codes yield FORMAT_OTHER: 5, 6, 7 and 22 pass false
    // to TRAP.trap, and the rest pass true.
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {160, 91, 159, 27, 130, 130, 130, 130, 130, 130, 130, 122})]
    public static int parseRtfNumType(int type)
    {
      switch (type)
      {
        case 0:
          return 2;
        case 1:
          return 8;
        case 2:
          return 5;
        case 3:
          return 7;
        case 4:
          return 4;
        case 23:
          return 1;
        case 255:
          return 6;
        default:
          net.obteren.env.TRAP.trap(type != 5 && type != 6 && type != 7 && type != 22);
          return 0;
      }
    }

    // DECIMAL_ZERO, ARABIC_ABJAD and OTHER all give 0 here, so each reads back through
    // parseRtfNumType as FORMAT_DECIMAL.
    public int getRtfNumType()
    {
      switch (this.value)
      {
        case 1:
          return 23;
        case 2:
        case 3:
          return 0;
        case 4:
          return 4;
        case 5:
          return 2;
        case 6:
          return byte.MaxValue;
        case 7:
          return 3;
        case 8:
          return 1;
        default:
          return 0;
      }
    }

    [LineNumberTable(new byte[] {4, 235, 161, 22})]
    static NumberFormatProperty()
    {
      NumberFormatProperty formatProperty = new NumberFormatProperty(6);
      NumberFormatProperty.defaultNumberFormat = formatProperty;
      NumberFormatProperty.abjad = new char[28] { 'أ', 'ب', 'ج', 'د', 'ه', 'و', 'ز', 'ح', 'ط', 'ي', 'ك', 'ل', 'م', 'ن', 'س', 'ع', 'ف', 'ص', 'ق', 'ر', 'ش', 'ت', 'ث', 'خ', 'ذ', 'ض', 'غ', 'ظ' };
    }

    // Hands .NET serialization to the IKVM writeObject helper, which pairs with the protected
    // constructor below that calls readObject.
    [SecurityCritical]
    [HideFromJava]
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      ikvm.@internal.Serialization.writeObject(this, info);
    }

    [HideFromJava]
    protected NumberFormatProperty(SerializationInfo info, StreamingContext context)
      : base()
    {
      ikvm.@internal.Serialization.readObject(this, info);
    }

    [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
    public static NumberFormatProperty DEFAULT_NUMBER_FORMAT
    {
      [HideFromJava] get
      {
        return NumberFormatProperty.defaultNumberFormat;
      }
    }
  }
}
