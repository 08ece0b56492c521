// Replacement for Optimaize language-detector: com.optimaize.langdetect.profiles.LanguageProfileReader, the member the
// engine calls.

namespace com.optimaize.langdetect.profiles
{
	public class LanguageProfileReader : java.lang.Object
	{
		public LanguageProfileReader()
		{
		}

		// The profiles of every built-in language.
		public virtual java.util.List readAllBuiltIn()
		{
			java.util.ArrayList profiles = new java.util.ArrayList();
			profiles.add(new BuiltInProfile("en", com.optimaize.langdetect.Script.LATIN, "the of and to in is that it was for on are with as be at by this have from or not but which you they we his her an were has been their there would will", null));
			profiles.add(new BuiltInProfile("fr", com.optimaize.langdetect.Script.LATIN, "le la les de des du et un une est que qui dans pour pas sur au aux ce il elle sont avec ne se plus par nous vous mais ou leur cette été", null));
			profiles.add(new BuiltInProfile("de", com.optimaize.langdetect.Script.LATIN, "der die das und ist nicht ein eine zu den von mit sich des auf für im dem es sie ich auch wird wir an aus bei nach oder werden sind war", null));
			profiles.add(new BuiltInProfile("es", com.optimaize.langdetect.Script.LATIN, "el la los las de del y en que un una es por con para no se su al lo como más pero sus le ya o fue este ha son entre", null));
			profiles.add(new BuiltInProfile("it", com.optimaize.langdetect.Script.LATIN, "il lo la gli le di del della dei e è che un una per non in con si da al alla sono ma come anche più questo ha nel", null));
			profiles.add(new BuiltInProfile("pt", com.optimaize.langdetect.Script.LATIN, "o a os as de do da dos das e é que um uma em no na para com não por se mais ao como mas foi ele ela são seu sua", null));
			profiles.add(new BuiltInProfile("nl", com.optimaize.langdetect.Script.LATIN, "de het een en van is dat in op te niet zijn met voor die er aan ook als bij maar om dan zo naar wordt door heeft", null));
			profiles.add(new BuiltInProfile("ru", com.optimaize.langdetect.Script.CYRILLIC, "и в не на что с он я как а то это по но к его из за она у же так все был от мы для", null));
			profiles.add(new BuiltInProfile("uk", com.optimaize.langdetect.Script.CYRILLIC, "і в не на що з він я як а та це по але до його із за вона у же так все був від ми для є", null));
			profiles.add(new BuiltInProfile("ar", com.optimaize.langdetect.Script.ARABIC, null, null));
			profiles.add(new BuiltInProfile("fa", com.optimaize.langdetect.Script.ARABIC, null, "پچژگ"));
			profiles.add(new BuiltInProfile("ur", com.optimaize.langdetect.Script.ARABIC, null, "ٹڈڑںے"));
			profiles.add(new BuiltInProfile("he", com.optimaize.langdetect.Script.HEBREW, null, null));
			profiles.add(new BuiltInProfile("el", com.optimaize.langdetect.Script.GREEK, null, null));
			profiles.add(new BuiltInProfile("th", com.optimaize.langdetect.Script.THAI, null, null));
			profiles.add(new BuiltInProfile("hi", com.optimaize.langdetect.Script.DEVANAGARI, null, null));
			profiles.add(new BuiltInProfile("ko", com.optimaize.langdetect.Script.HANGUL, null, null));
			profiles.add(new BuiltInProfile("ja", com.optimaize.langdetect.Script.KANA, null, null));
			profiles.add(new BuiltInProfile("zh", com.optimaize.langdetect.Script.HAN, null, null));
			return profiles;
		}
	}
}
