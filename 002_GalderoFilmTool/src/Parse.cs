/*
 * Declares two int-backed enums: a two-state parse phase, Cookie then Data, in Galdero.FilmTool,
 * and ScriptStyles in the ScriptImport namespace, whose members carry explicit consecutive values
 * from 0 to 38.
 */
using System;
using Galdero.Util;

namespace Galdero.FilmTool
{
	public enum ImexParseState : int
	{
		Cookie		= 0,

		Data		= 1
	};
}  								//  of  namespace Galdero.FilmTool

namespace Galdero.FilmTool.ScriptImport
{
	/// <summary>
	/// Each value is set explicitly; the ft_cat_ members occupy 15 through 37, and Unknown, at 38,
	/// is the highest.
	/// </summary>
	public enum ScriptStyles : int
	{
		Normal				= 0,
		General				= 1,
		SceneHeading		= 2,
		Action				= 3,
		CharacterName		= 4,
		Parenthetical		= 5,
		Dialog				= 6,
		Transition			= 7,
		Shot				= 8,
		NewAct				= 9,
		EndAct				= 10,
		ShowTitle			= 11,
		FadeIn				= 12,
		TeaserInfo			= 13,
		ft_slugline			= 14,
		ft_cat_cast			= 15,
		ft_cat_extras		= 16,
		ft_cat_stunts		= 17,
		ft_cat_vehicles		= 18,
		ft_cat_props		= 19,
		ft_cat_fx			= 20,
		ft_cat_costumes		= 21,
		ft_cat_makeup		= 22,
		ft_cat_animals		= 23,
		ft_cat_music		= 24,
		ft_cat_sound		= 25,
		ft_cat_setdressing	= 26,
		ft_cat_greenery		= 27,
		ft_cat_specialequip	= 28,
		ft_cat_security		= 29,
		ft_cat_labor		= 30,
		ft_cat_shot			= 31,
		ft_cat_opticalfx	= 32,
		ft_cat_mechfx		= 33,
		ft_cat_compfx		= 34,
		ft_cat_misc			= 35,
		ft_cat_notes		= 36,
		ft_cat_uncategorized	= 37,
		Unknown				= 38
	};
}  								//  of  namespace Galdero.FilmTool.ScriptImport
