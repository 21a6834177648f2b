/*
 * Maps a paragraph style name read from an imported script to the ScriptStyles enum. Matching is
 * exact and case-sensitive, and any null, empty or unlisted name becomes ScriptStyles.Unknown.
 */
using System;
namespace Galdero.FilmTool.ScriptImport {
	public class FdrStyleKeys	{	// NOT a dictionary class, just a container of string constants
		public const String Normal = "Normal";
		public const String General = "GENERAL";
		public const String SceneHeading = "SCENE HEADING";
		public const String Action = "ACTION";
		public const String CharacterName = "CHARACTER NAME";
		public const String Parenthetical = "PARENTHETICAL";
		public const String Dialog = "DIALOG";
		public const String Transition = "TRANSITION";
		public const String Shot = "SHOT";
		public const String NewAct = "NEW ACT";
		public const String EndAct = "END OF ACT";
		public const String ShowTitle = "SHOW/EP.TITLE INFO";
		public const String FadeIn = "FADE IN";
		public const String TeaserInfo = "TEASER INFO";
		public const String Unknown = "Unknown";
		
		/// <summary>
		/// The protected constructor stops outside code from creating instances; only the constants
		/// and KeyToEnum are used.
		/// </summary>
		protected FdrStyleKeys () {}
		
		/// <summary>
		/// For example, "SCENE HEADING" gives ScriptStyles.SceneHeading, while "Scene Heading"
		/// falls to the default and gives Unknown.
		/// </summary>
		public static ScriptStyles KeyToEnum ( String key )	{
			if ( null == key || key.Length < 1 )	{
				return ScriptStyles.Unknown;
			}
			switch ( key )  {		// case sensitive
				case Normal: return ScriptStyles.Normal;
				case General: return ScriptStyles.General;
				case SceneHeading: return ScriptStyles.SceneHeading;
				case Action: return ScriptStyles.Action;
				case CharacterName: return ScriptStyles.CharacterName;
				case Parenthetical: return ScriptStyles.Parenthetical;
				case Dialog: return ScriptStyles.Dialog;
				case Transition: return ScriptStyles.Transition;
				case Shot: return ScriptStyles.Shot;
				case NewAct: return ScriptStyles.NewAct;
				case EndAct: return ScriptStyles.EndAct;
				case ShowTitle: return ScriptStyles.ShowTitle;
				case FadeIn: return ScriptStyles.FadeIn;
				case TeaserInfo: return ScriptStyles.TeaserInfo;
				default: return ScriptStyles.Unknown;
			}			
		}
	} // class FdrStyleKeys
} // namespace Galdero.FilmTool.ScriptImport
