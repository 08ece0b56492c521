/*
 * Spells numbers out as words, ordinal words and ordinal suffixes, and names months and weekdays,
 * all through ICU rule-based number formats and date formats. getNumberer is the entry point: it
 * picks a language-specific subclass and then calls config, which must run before any formatting
 * method, because config builds both ICU formatters and chooses the cardinal, ordinal and
 * digit-ordinal rulesets that toWords, toOrdinalWords and ordinalSuffix read. Before config runs
 * the formatters are null, and those methods return null or "UNKNOWN". Results pass through
 * wordCase for casing and then through the virtual postProcess hooks, which subclasses can
 * override.
 */
using System;
namespace com.weldelia.config.pe
{
	
	public class ICUNumbererPE:net.sf.saxon.expr.number.AbstractNumberer
	{
		/// <summary>
		/// Prefixes of ICU ruleset names. A locale's rulesets are grouped by prefix, so
		/// "%spellout-ordinal" also collects variants such as "%spellout-ordinal-feminine".
		/// </summary>
		private const System.String spelloutCardinalPattern = "%spellout-cardinal";
		private const System.String spelloutOrdinalPattern = "%spellout-ordinal";
		private const System.String spelloutNumberingPattern = "%spellout-numbering";
		private const System.String numberOrdinalPattern = "%digits-ordinal";

        private System.String useCardinal;
		private System.String useOrdinal;
		private System.String useNumberOrdinal;

		/// <summary>
		/// Maps an ordinal parameter, or a full ruleset name, to the ruleset to use. config seeds
		/// it with each spellout-ordinal ruleset name mapped to itself, and toOrdinalWords caches
		/// the matches it finds for parameters.
		/// </summary>
		private System.Collections.IDictionary ordinalParamIndex = new System.Collections.Hashtable();
		private System.Collections.ArrayList spelloutCardinalRulesets = new System.Collections.ArrayList();
		private System.Collections.ArrayList spelloutOrdinalRulesets = new System.Collections.ArrayList();
		private System.Collections.ArrayList spelloutNumberingRulesets = new System.Collections.ArrayList();
		private System.Collections.ArrayList numberOrdinalRulesets = new System.Collections.ArrayList();
		private java.util.Locale locale;
		/// <summary>
		/// Stays null unless ICU had no spellout rules for the requested language; defaultedLocale
		/// reports it.
		/// </summary>
		private java.util.Locale substitutedLocale = null;
		/// <summary>
		/// ICU date pattern letters: four E's give the full weekday name, three the abbreviated
		/// one, five the narrow one and six the short one. The M patterns work the same way for
		/// months.
		/// </summary>
		private const System.String DAY_FULL = "EEEE"; 
		private const System.String DAY_SHORT = "EEE";
		private const System.String DAY_NARROW = "EEEEE";
		private const System.String DAY_SHORT2 = "EEEEEE";
		private const System.String MONTH_FULL = "MMMM";
		private const System.String MONTH_SHORT = "MMM";
		private const System.String MONTH_NARROW = "MMMMM";
		/// <summary>
		/// Ruleset name suffixes in order of preference, for example "-verbose" before the plain
		/// name ("").
		/// </summary>
		private static System.String[] preferences;
	
        private com.ibm.icu.text.RuleBasedNumberFormat rbnf = null;
		private com.ibm.icu.text.RuleBasedNumberFormat rbnfNumber = null;
		/// <summary>
		/// Holds, for each thread, its own map from date pattern to a formatter.
		/// </summary>
		private java.lang.ThreadLocal simpleDateFormats = new java.lang.ThreadLocal();
		
		/// <summary>
		/// Maps short private-use codes to full ICU ruleset names, for example "scf" to
		/// "%spellout-cardinal-feminine".
		/// </summary>
		private static System.Collections.IDictionary schemeCodes = new System.Collections.Hashtable();

		public static ICUNumbererPE getNumberer(java.util.Locale locale, System.String privateUseExtension, net.sf.saxon.Configuration config)
		{
			// Locking on the type means only one numberer is built at a time.
			lock (typeof(ICUNumbererPE))
			{
				ICUNumbererPE numberer = new ICUNumbererPE();

                // With no extension the list is empty, so usePrivate becomes "" and not null.
                string[] strArr = privateUseExtension != null ? java.lang.String.instancehelper_split(privateUseExtension, "-") : new System.String[0];
				System.Collections.ArrayList list = new System.Collections.ArrayList((System.Collections.ICollection) strArr);

                // The "hyphen" and "nohyphen" tokens are removed, and the remaining tokens are
                // joined back with "-". For example, "hyphen-scf" leaves "scf", which config then
                // looks up in schemeCodes.
                int pe_hyphenIndex = list.Contains("hyphen")?1:0;
				if (pe_hyphenIndex != 0)
				{
					list.Remove("hyphen");
				}
				
				int pe_nohyphenIndex = list.Contains("nohyphen")?1:0;
				if (pe_nohyphenIndex != 0)
				{
					list.Remove("nohyphen");
				}

                string text = "-";
                System.String usePrivate = System.String.Join(text, (System.String[]) list.ToArray(typeof(System.String)));
				// English without the "hyphen" token gets ICUNumbererEnUnhyphenated, and German
				// always gets ICUNumberer_de. Every other case, including English with "hyphen",
				// keeps the base class.
				if ("en".Equals(locale.getLanguage()) && (pe_hyphenIndex == 0))
				{
					numberer = new ICUNumbererEnUnhyphenated();
				}
				else if ("de".Equals(locale.getLanguage()))
				{
					numberer = new ICUNumberer_de();
				}
				
				numberer.config(locale, usePrivate, config);
				return numberer;
			}
		}
			
		internal ICUNumbererPE()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal virtual void  config(java.util.Locale locale, System.String privateUseExtension, net.sf.saxon.Configuration config)
		{
			// ICU can silently fall back to another locale. If the language it actually used
			// differs from the one requested, the configured default language replaces it, and the
			// swap is recorded in substitutedLocale.
			rbnf = new com.ibm.icu.text.RuleBasedNumberFormat(locale, com.ibm.icu.text.RuleBasedNumberFormat.SPELLOUT);
			if (!rbnf.getLocale(com.ibm.icu.util.ULocale.ACTUAL_LOCALE).getLanguage().Equals(locale.getLanguage()))
			{
				locale = new java.util.Locale(config.getDefaultLanguage());
				substitutedLocale = locale;
				rbnf = new com.ibm.icu.text.RuleBasedNumberFormat(locale, com.ibm.icu.text.RuleBasedNumberFormat.SPELLOUT);
			}
			// The digit-ordinal formatter is built only after the substitution, so both formatters
			// share one language.
			rbnfNumber = new com.ibm.icu.text.RuleBasedNumberFormat(locale, com.ibm.icu.text.RuleBasedNumberFormat.ORDINAL);
			this.locale = locale;
			
			// Each spellout ruleset name is sorted into the cardinal, ordinal or numbering list by
			// its prefix, so one name can land in at most one list per prefix match.
			System.String[] rulesetNames = rbnf.getRuleSetNames();
			System.String[] names = rulesetNames;
			int count = names.Length;
			int index = 0;

            System.String rulesetName;
			while (index < count)
			{
				rulesetName = names[index];
				if (rulesetName.StartsWith(spelloutCardinalPattern, System.StringComparison.Ordinal))
				{
					spelloutCardinalRulesets.Add(rulesetName);
				}
				
				if (rulesetName.StartsWith(spelloutOrdinalPattern, System.StringComparison.Ordinal))
				{
					spelloutOrdinalRulesets.Add(rulesetName);
					ordinalParamIndex[rulesetName] = rulesetName;
				}
				
				if (rulesetName.StartsWith(spelloutNumberingPattern, System.StringComparison.Ordinal))
				{
					spelloutNumberingRulesets.Add(rulesetName);
				}
				
				index += 1;
			}
			
			rulesetNames = rbnfNumber.getRuleSetNames();
			names = rulesetNames;
			count = names.Length;
			index = 0;
			while (index < count)
			{
				rulesetName = names[index];
				if (rulesetName.StartsWith(numberOrdinalPattern, System.StringComparison.Ordinal))
				{
					numberOrdinalRulesets.Add(rulesetName);
				}
				
				index += 1;
			}
			
			// The first preference whose suffixed name exists wins. For example, a locale with
			// both "%spellout-ordinal" and "%spellout-ordinal-verbose" gets the verbose one,
			// because "-verbose" comes first. If none match, the first ruleset ICU listed is used.
			names = preferences;
			count = names.Length;
			index = 0;

            while (index < count)
			{
				rulesetName = names[index];
				System.String candidateName = spelloutOrdinalPattern + rulesetName;
				if (spelloutOrdinalRulesets.Contains(candidateName))
				{
					useOrdinal = candidateName;
					break;
				}
				
				index += 1;
			}
			
			if (useOrdinal == null && spelloutOrdinalRulesets.Count > 0)
			{
				useOrdinal = (System.String) spelloutOrdinalRulesets[0];
			}
			
			names = preferences;
			count = names.Length;
			index = 0;
			while (index < count)
			{
				rulesetName = names[index];
				System.String candidateName = spelloutCardinalPattern + rulesetName;
				if (spelloutCardinalRulesets.Contains(candidateName))
				{
					useCardinal = candidateName;
					break;
				}
				
				index += 1;
			}
			
			if (useCardinal == null && spelloutCardinalRulesets.Count > 0)
			{
				useCardinal = (System.String) spelloutCardinalRulesets[0];
			}
			
			names = preferences;
			count = names.Length;
			index = 0;
			while (index < count)
			{
				rulesetName = names[index];
				System.String candidateName = numberOrdinalPattern + rulesetName;
				if (numberOrdinalRulesets.Contains(candidateName))
				{
					useNumberOrdinal = candidateName;
					break;
				}
				
				index += 1;
			}
			
			if (useNumberOrdinal == null && numberOrdinalRulesets.Count > 0)
			{
				useNumberOrdinal = (System.String) numberOrdinalRulesets[0];
			}
			
			// A locale with no spellout-ordinal rulesets spells ordinals with the cardinal
			// ruleset.
			if (useOrdinal == null)
			{
				useOrdinal = useCardinal;
			}
			
			// A known scheme code overrides the preferred rulesets, but only if this locale really
			// has that ruleset. An unknown code is ignored. A known code that is missing for the
			// locale is only logged, and only when timing is on.
			if (privateUseExtension != null)
			{
				System.String code = (System.String) schemeCodes[privateUseExtension];
				if (code != null)
				{
					if (spelloutCardinalRulesets.Contains(code) || spelloutOrdinalRulesets.Contains(code) || spelloutNumberingRulesets.Contains(code) || numberOrdinalRulesets.Contains(code))
					{
						setScheme(code);
					}
					else if (config.isTiming())
					{
						config.getLogger().info("No ICU ruleset" + code + " for " + locale.getLanguage());
					}
				}
			}
		}
		
		/// <summary>
		/// Points both cardinal and ordinal output at one ruleset, so even a digit-ordinal or
		/// numbering code chosen by the extension is used for spelled-out words. useNumberOrdinal
		/// is left unchanged.
		/// </summary>
		private void  setScheme(System.String code)
		{
			useCardinal = code;
			useOrdinal = code;
		}
		
		/// <summary>
		/// Identity hook that subclasses can override to adjust spelled-out text.
		/// </summary>
		public virtual System.String postProcess(System.String result)
		{
			return result;
		}
		
		public override System.String toWords(long number)
		{
			if (rbnf != null)
			{
				// With no cardinal ruleset chosen, ICU's default spellout ruleset is used.
				System.String temp = useCardinal == null?rbnf.format(number):rbnf.format(number, useCardinal);
				return postProcess(temp);
			}

			return null;
		}
		
		/// <summary>
		/// Case codes: 0 gives upper case, 1 lower case and 2 title case, and any other code
		/// returns the text unchanged. Text that already starts with an upper-case letter followed
		/// by a lower-case letter is returned as it is.
		/// </summary>
		private System.String wordCase(System.String text, int pe_wordCase)
		{
			if (pe_wordCase == 0)
			{
				return text.ToUpper();
			}
			
			else if (pe_wordCase == 1)
			{
				return text.ToLower();
			}
			
			else if (pe_wordCase == 2)
			{
				if ((text.Length > 1) && char.IsUpper(text[0]) && char.IsLower(text[1]))
				{
					return text;
				}
				
				System.Text.StringBuilder buffer = new System.Text.StringBuilder();
				bool capNext = false;
				char[] textc = text.ToCharArray();
				int count = textc.Length;
				int index = 0;
				
				// A letter is capitalised only when the character before it is not a letter. For
				// example, "one hundred and twenty-one" becomes "One Hundred And Twenty-One".
				while (index < count)
				{
					char c = textc[index];
					bool isCap;
					isCap = char.IsLetter((char) c);
					buffer.Append((char) (isCap ? (capNext ? char.ToLower(c) : char.ToUpper(c)) : c));
					capNext = isCap;
					index += 1;
				}

                // Per language, a capitalised connecting word is put back to its lower-case form.
                // English turns the example above into "One Hundred and Twenty-One". Each Replace
                // matches the literal anywhere in the text.
                switch (locale.getLanguage())
				{
					
					case "en":  buffer = new System.Text.StringBuilder(buffer.ToString().Replace("And", "and")); break;
					
					case "de":  buffer = new System.Text.StringBuilder(buffer.ToString().Replace("Und", "und")); break;
					
					case "nl":  buffer = new System.Text.StringBuilder(buffer.ToString().Replace("Ã‹n", "Ã«n")); break;
					
					case "af":  buffer = new System.Text.StringBuilder(buffer.ToString().Replace("En", "en")); break;
					
					case "da": case "fo": case "is": case "nb": case "nn":  buffer = new System.Text.StringBuilder(buffer.ToString().Replace("Og", "og")); break;
					
					case "ga":  buffer = new System.Text.StringBuilder(buffer.ToString().Replace("A ", "a ")); break;
					
					case "hr": case "ca":  buffer = new System.Text.StringBuilder(buffer.ToString().Replace("I", "i")); break;
					
					case "bg": case "mk": case "sr":  buffer = new System.Text.StringBuilder(buffer.ToString().Replace("Ð˜ ", "Ð¸ ")); break;
					
					case "mt":  buffer = new System.Text.StringBuilder(buffer.ToString().Replace("U", "u")); break;
					
					case "pt": case "sq":  buffer = new System.Text.StringBuilder(buffer.ToString().Replace("E", "e")); break;
					
					case "ro":  buffer = new System.Text.StringBuilder(buffer.ToString().Replace("Åži", "ÅŸi")); break;
					
					case "ee":  buffer = new System.Text.StringBuilder(buffer.ToString().Replace("VÉ”", "vÉ”")); break;
					
					case "fi":  buffer = new System.Text.StringBuilder(buffer.ToString().Replace("At", "at")); break;
					}
				return buffer.ToString();
			}

			return text;
		}
		
		/// <summary>
		/// Identity hook that subclasses can override for ordinal words. It also receives the
		/// ordinal parameter.
		/// </summary>
		public virtual System.String postProcessOrdinal(System.String result, System.String ordinalParam)
		{
			return result;
		}
		
		/// <summary>
		/// Formatters are created lazily and cached per thread and per pattern, using this
		/// numberer's locale.
		/// </summary>
		private com.ibm.icu.text.DateFormat getDateFormat(System.String pattern)
		{
			lock (this)
			{
				System.Collections.IDictionary dateFormatMap = (System.Collections.IDictionary) simpleDateFormats.get();
				if (dateFormatMap == null)
				{
					dateFormatMap = new System.Collections.Hashtable();
					simpleDateFormats.set(dateFormatMap);
				}

                com.ibm.icu.text.SimpleDateFormat format = (com.ibm.icu.text.SimpleDateFormat) dateFormatMap[pattern];
				if (format == null)
				{
					format = new com.ibm.icu.text.SimpleDateFormat(pattern, locale);
					dateFormatMap[pattern] = format;
				}
				return format;
			}
		}
		
		/// <summary>
		/// Returns null when the requested locale was used as it was.
		/// </summary>
		public override java.util.Locale defaultedLocale()
		{
			return substitutedLocale;
		}
		
		/// <summary>
		/// Entries have the form "languageTag;display name", one for each locale ICU has collation
		/// data for.
		/// </summary>
		public static System.String[] getLocales()
		{
			System.Collections.ArrayList localeList = new System.Collections.ArrayList();

            java.util.Locale[] collators = com.ibm.icu.text.Collator.getAvailableLocales();
			java.util.Locale[] locales = collators;
			int count = locales.Length;
			int index = 0;

            while (index < count)
			{
				java.util.Locale lc = locales[index];
				localeList.Add(ICULibrary.getLanguageTag(lc) + ";" + lc.getDisplayName());
				index += 1;
			}
			
			return (System.String[]) localeList.ToArray(typeof(System.String));
		}
		
		public static System.String[] getPreferences()
		{
			return preferences;
		}
		
		/// <summary>
		/// Lists every ruleset name of the locale's spellout formatter, without filtering by
		/// prefix.
		/// </summary>
		public static System.String[] availableSpelloutNumberings(System.String loc)
		{
			com.ibm.icu.text.RuleBasedNumberFormat format = new com.ibm.icu.text.RuleBasedNumberFormat(new java.util.Locale(loc), com.ibm.icu.text.RuleBasedNumberFormat.SPELLOUT);
			return format.getRuleSetNames();
		}
		
		public static System.String[] availableOrdinalNumberings(System.String loc)
		{
			com.ibm.icu.text.RuleBasedNumberFormat format = new com.ibm.icu.text.RuleBasedNumberFormat(new java.util.Locale(loc), com.ibm.icu.text.RuleBasedNumberFormat.ORDINAL);
			return format.getRuleSetNames();
		}
		
		/// <summary>
		/// Returns the language ICU actually uses for spellout. config makes the same comparison to
		/// detect a fallback.
		/// </summary>
		public static System.String realLocale(System.String loc)
		{
			com.ibm.icu.text.RuleBasedNumberFormat format = new com.ibm.icu.text.RuleBasedNumberFormat(new java.util.Locale(loc), com.ibm.icu.text.RuleBasedNumberFormat.SPELLOUT);
			return format.getLocale(com.ibm.icu.util.ULocale.ACTUAL_LOCALE).getLanguage();
		}
		
		public static System.String getICUVersion()
		{
			com.ibm.icu.util.VersionInfo version = com.ibm.icu.util.VersionInfo.ICU_VERSION;
			// Formats the ICU version as major.minor.milli.micro.
			return version.getMajor() + "." + version.getMinor() + "." + version.getMilli() + "." + version.getMicro();
		}
		
		/// <summary>
		/// Formats the number with the digit-ordinal ruleset and strips the leading digits and
		/// commas, keeping only the suffix. For example, "21st" gives "st" and "1,000th" gives
		/// "th". With no digit-ordinal ruleset, the result is "".
		/// </summary>
		protected internal override System.String ordinalSuffix(System.String ordinalParam, long number)
		{
			if (rbnfNumber != null)
			{
				System.String temp = useNumberOrdinal == null ? "" : rbnfNumber.format(number, useNumberOrdinal);
				return System.Text.RegularExpressions.Regex.Replace(temp, "^[,\\d]*\\d", "", System.Text.RegularExpressions.RegexOptions.ECMAScript);
			}
			
			return "UNKNOWN";
		}
		
		public override System.String toWords(long number, int wordCase)
		{
			// Applies the case first and then postProcess.
			return postProcess(this.wordCase(toWords(number), wordCase));
		}
		
		public override System.String toOrdinalWords(System.String ordinalParam, long number, int wordCase)
		{
			System.String temp;
			if (rbnf != null)
			{
				if (ordinalParam == null)
				{
					// With no parameter, the chosen ordinal ruleset is used, or ICU's default
					// spellout ruleset when none was found.
					temp = useOrdinal == null ? rbnf.format(number) : rbnf.format(number, useOrdinal);
				}
				else
				{
                    // The parameter is first looked up in the map, either as a full ruleset name
                    // or as a parameter that was already resolved.
                    System.String langOrdinalName = (System.String) ordinalParamIndex[ordinalParam];
					if (langOrdinalName == null)
					{
						lock (this)
						{
							// A parameter such as "-e" picks the first ordinal ruleset whose
							// rendering of 2 ends with the text after the hyphen. A parameter of
							// the form "2=text" picks the one whose rendering of 2 equals the
							// text, ignoring case. Each match is cached under the parameter.
							if (ordinalParam.StartsWith("-", System.StringComparison.Ordinal) && ordinalParam.Length >= 2)
							{
								System.String secondLetter = ordinalParam.Substring(1);
								System.Collections.IEnumerator it = ((System.Collections.IList)spelloutOrdinalRulesets).GetEnumerator();
								while (it.MoveNext())
								{
									System.String name = (System.String) it.Current;
									System.String s = rbnf.format(2L, name);
									if (s.EndsWith(secondLetter, System.StringComparison.Ordinal))
									{
										langOrdinalName = name;
										ordinalParamIndex[ordinalParam] = langOrdinalName;
										break;
									}
								}
							}
							else if (ordinalParam.StartsWith("2=", System.StringComparison.Ordinal) && ordinalParam.Length >= 3)
							{
								System.String secondParam = ordinalParam.Substring(2);
								System.Collections.IEnumerator it = ((System.Collections.IList)spelloutOrdinalRulesets).GetEnumerator();
								while (it.MoveNext())
								{
									System.String name = (System.String) it.Current;
									System.String s = rbnf.format(2L, name);
									if (System.String.Compare(s, secondParam, System.StringComparison.OrdinalIgnoreCase) == 0)
									{
										langOrdinalName = name;
										ordinalParamIndex[ordinalParam] = langOrdinalName;
										break;
									}
								}
							}
						}
					}
					
					// A parameter that matches nothing falls back to the chosen ordinal ruleset.
					if (langOrdinalName == null)
					{
						langOrdinalName = useOrdinal;
					}
					
					temp = rbnf.format(number, langOrdinalName);
				}
				
				// Casing is applied first, then postProcess, then the ordinal hook.
				return postProcessOrdinal(postProcess(this.wordCase(temp, wordCase)), ordinalParam);
			}

			return null;
		}
		
		public override System.String monthName(int month, int minWidth, int maxWidth)
		{
            com.ibm.icu.util.GregorianCalendar cal = new com.ibm.icu.util.GregorianCalendar(locale);

            // The month is 1-based, while the calendar's month field is 0-based, so month 1
            // becomes January 1900.
            cal.set(1900, month - 1, 1);
			java.util.Date date = cal.getTime();
			System.String s = getDateFormat(MONTH_FULL).format(date);
			// Shorter forms are tried in turn while the name exceeds maxWidth. The narrow form is
			// returned even if it is still too long, and minWidth is not consulted.
			if (s.Length > maxWidth)
			{
				s = getDateFormat(MONTH_SHORT).format(date);
			}
			
			if (s.Length > maxWidth)
			{
				s = getDateFormat(MONTH_NARROW).format(date);
			}
			
			return wordCase(s, 2);
		}
		
		public override System.String dayName(int day, int minWidth, int maxWidth)
		{
            com.ibm.icu.util.GregorianCalendar cal = new com.ibm.icu.util.GregorianCalendar(locale);
			
            // Day n is the weekday of 1900-01-n. Since 1 January 1900 was a Monday, 1 gives Monday
            // and 7 gives Sunday.
            cal.set(1900, 0, day);

            java.util.Date date = cal.getTime();
			// Forms are tried from full to abbreviated, to short, to narrow until one fits
			// maxWidth, and the result is title-cased.
			System.String s = getDateFormat(DAY_FULL).format(date);
			if (s.Length > maxWidth)
			{
				s = getDateFormat(DAY_SHORT).format(date);
			}
			
			if (s.Length > maxWidth)
			{
				s = getDateFormat(DAY_SHORT2).format(date);
			}

            if (s.Length > maxWidth)
			{
				s = getDateFormat(DAY_NARROW).format(date);
			}
			
			return wordCase(s, 2);
		}

		/// <summary>
		/// Runs once per type, before any numberer is configured, so config can always read
		/// preferences and schemeCodes.
		/// </summary>
		static ICUNumbererPE()
		{
			preferences = new System.String[]{"-verbose", "", "-native", "-neuter", "-feminine", "-masculine"};
			schemeCodes["do"] = numberOrdinalPattern;
			schemeCodes["dof"] = "%digits-ordinal-feminine";
			schemeCodes["dom"] = "%digits-ordinal-masculine";
			schemeCodes["doma"] = "%digits-ordinal-masculine-adjective";
			schemeCodes["don"] = "%digits-ordinal-neuter";
			schemeCodes["dor"] = "%digits-ordinal-reale";
			schemeCodes["sc"] = spelloutCardinalPattern;
			schemeCodes["sca"] = "%spellout-cardinal-alternate2";
			schemeCodes["scf"] = "%spellout-cardinal-feminine";
			schemeCodes["scfbc"] = "%spellout-cardinal-feminine-before-consonant";
			schemeCodes["scfi"] = "%spellout-cardinal-financial";
			schemeCodes["scm"] = "%spellout-cardinal-masculine";
			schemeCodes["scmbc"] = "%spellout-cardinal-masculine-before-consonant";
			schemeCodes["scn"] = "%spellout-cardinal-native";
			schemeCodes["scna"] = "%spellout-cardinal-native-attributive";
			schemeCodes["scne"] = "%spellout-cardinal-neuter";
			schemeCodes["scr"] = "%spellout-cardinal-reale";
			schemeCodes["scs"] = "%spellout-cardinal-sinokorean";
			schemeCodes["scv"] = "%spellout-cardinal-verbose";
			schemeCodes["sn"] = spelloutNumberingPattern;
			schemeCodes["snd"] = "%spellout-numbering-days";
			schemeCodes["snv"] = "%spellout-numbering-verbose";
			schemeCodes["sny"] = "%spellout-numbering-year";
			schemeCodes["so"] = spelloutOrdinalPattern;
			schemeCodes["sof"] = "%spellout-ordinal-feminine";
			schemeCodes["sofp"] = "%spellout-ordinal-feminine-plural";
			schemeCodes["som"] = "%spellout-ordinal-masculine";
			schemeCodes["soma"] = "%spellout-ordinal-masculine-adjective";
			schemeCodes["somp"] = "%spellout-ordinal-masculine-plural";
			schemeCodes["son"] = "%spellout-ordinal-native";
			schemeCodes["sonc"] = "%spellout-ordinal-native-count";
			schemeCodes["sone"] = "%spellout-ordinal-neuter";
			schemeCodes["sor"] = "%spellout-ordinal-reale";
			schemeCodes["sos"] = "%spellout-ordinal-sinokorean";
			schemeCodes["sosc"] = "%spellout-ordinal-sinokorean-count";
			schemeCodes["sov"] = "%spellout-ordinal-verbose";
		}
	}
}
