/*
 * Builds a palette of named colors and their variants from HSV arithmetic: GetLighterColor halves
 * saturation and GetDarkerColor halves value. Each hue family chains those calls on the previous
 * step to get its light, lighter and lightest shades and its dark, darker and darkest shades. The
 * fields are static and initialized once in textual order when the class is first used, so each
 * derived field relies on the one declared above it. The colors array gathers the base swatches
 * that GetRandomColor picks from.
 */
using UnityEngine;

namespace Gallanix {
public static class Colors {
    /// <summary>
    /// Halving saturation at fixed hue and value moves every channel halfway toward the largest
    /// channel, that is (c + max) / 2. Red (1, 0, 0) becomes (1, 0.5, 0.5). The result's alpha
    /// comes from Color.HSVToRGB, which sets it to 1, so input alpha is dropped.
    /// </summary>
    public static Color GetLighterColor(Color c){
        float h, s, v;
        Color.RGBToHSV(c, out h, out s, out v);
        return Color.HSVToRGB(h,s*0.5f,v);
    }

    /// <summary>
    /// HSV-to-RGB output is proportional to value, so halving value halves all three channels: red
    /// (1, 0, 0) gives (0.5, 0, 0). Alpha is again set to 1 by Color.HSVToRGB.
    /// </summary>
    public static Color GetDarkerColor(Color c){

        float h, s, v;
        Color.RGBToHSV(c, out h, out s, out v);
        return Color.HSVToRGB(h,s,v*0.5f);

      }

    /// <summary>
    /// Darkening and then lightening turns each channel into (c + max) / 4 of the input. Red
    /// becomes (0.5, 0, 0) and then (0.5, 0.25, 0.25), a muted half-bright tone. Both steps keep
    /// hue, so applying them in the other order gives the same color.
    /// </summary>
    public static Color GetDesaturatedColor(Color c){
    	return GetLighterColor(GetDarkerColor(c));
    }

    /// <summary>
    /// Rotates hue back by 0.33 of a full turn, slightly short of an exact third. Adding 1 before %
    /// 1 keeps the operand positive, because C# % keeps the sign of the left operand: h = 0.1 gives
    /// 0.77 instead of -0.23. Red, at hue 0, maps to hue 0.67.
    /// </summary>
    public static Color GetLeftTriadColor(Color c){
    	float h, s, v;
        Color.RGBToHSV(c, out h, out s, out v);
    	h = (h - 0.33f + 1) % 1;
    	return Color.HSVToRGB(h,s,v);
    }

    /// <summary>
    /// Rotates hue forward by 0.33, and % 1 wraps past a full turn, so h = 0.8 gives 0.13. Red maps
    /// to hue 0.33, close to green.
    /// </summary>
    public static Color GetRightTriadColor(Color c){
    	float h, s, v;
        Color.RGBToHSV(c, out h, out s, out v);
    	h = (h + 0.33f) % 1;
    	return Color.HSVToRGB(h,s,v);    	
    }


    // Reds

    public static readonly Color red = new Color32(255, 0, 0, 255);
    /// <summary>
    /// Each step lightens the one before it, so saturation goes 1, 0.5, 0.25, 0.125: red, then (1,
    /// 0.5, 0.5), (1, 0.75, 0.75) and (1, 0.875, 0.875). A field read before its initializer runs
    /// is still default(Color), all zeros, so the declaration order matters.
    /// </summary>
    public static readonly Color lightRed = GetLighterColor(red);
    public static readonly Color lighterRed = GetLighterColor(lightRed);
    public static readonly Color lightestRed = GetLighterColor(lighterRed);
    /// <summary>
    /// The dark chain halves the channels each step: (0.5, 0, 0), (0.25, 0, 0), (0.125, 0, 0).
    /// </summary>
    public static readonly Color darkRed = GetDarkerColor(red);
    public static readonly Color darkerRed = GetDarkerColor(darkRed);
    public static readonly Color darkestRed = GetDarkerColor(darkerRed);
    /// <summary>
    /// Desaturated red works out to (0.5, 0.25, 0.25).
    /// </summary>
    public static readonly Color desaturatedRed = GetDesaturatedColor(red);

    // Flames

    public static readonly Color flame = new Color32(255, 63, 0, 255);
    /// <summary>
    /// Flame (1, 0.247, 0) has a hue near 0.041. Lightening averages each channel with 1, giving
    /// about (1, 0.62, 0.5), and the next step gives about (1, 0.81, 0.75).
    /// </summary>
    public static readonly Color lightFlame = GetLighterColor(flame);
    public static readonly Color lighterFlame = GetLighterColor(lightFlame);
    public static readonly Color lightestFlame = GetLighterColor(lighterFlame);
    public static readonly Color darkFlame = GetDarkerColor(flame);
    public static readonly Color darkerFlame = GetDarkerColor(darkFlame);
    public static readonly Color darkestFlame = GetDarkerColor(darkerFlame);
    public static readonly Color desaturatedFlame = GetDesaturatedColor(flame);

    // Oranges

    public static readonly Color orange = new Color32(255, 127, 0, 255);
    /// <summary>
    /// Orange (1, 0.498, 0) lightens to about (1, 0.75, 0.5) and darkens to about (0.5, 0.25, 0).
    /// </summary>
    public static readonly Color lightOrange = GetLighterColor(orange);
    public static readonly Color lighterOrange = GetLighterColor(lightOrange);
    public static readonly Color lightestOrange = GetLighterColor(lighterOrange);
    public static readonly Color darkOrange = GetDarkerColor(orange);
    public static readonly Color darkerOrange = GetDarkerColor(darkOrange);
    public static readonly Color darkestOrange = GetDarkerColor(darkerOrange);
    public static readonly Color desaturatedOrange = GetDesaturatedColor(orange);

    // Ambers

    public static readonly Color amber = new Color32(255, 191, 0, 255);
    /// <summary>
    /// Amber (1, 0.75, 0) lightens to about (1, 0.87, 0.5).
    /// </summary>
    public static readonly Color lightAmber = GetLighterColor(amber);
    public static readonly Color lighterAmber = GetLighterColor(lightAmber);
    public static readonly Color lightestAmber = GetLighterColor(lighterAmber);
    public static readonly Color darkAmber = GetDarkerColor(amber);
    public static readonly Color darkerAmber = GetDarkerColor(darkAmber);
    public static readonly Color darkestAmber = GetDarkerColor(darkerAmber);
    public static readonly Color desaturatedAmber = GetDesaturatedColor(amber);

    // Yellows

    public static readonly Color yellow = new Color32(255, 255, 0, 255);
    /// <summary>
    /// Yellow keeps red and green at the maximum, so only blue rises: (1, 1, 0.5), (1, 1, 0.75),
    /// (1, 1, 0.875).
    /// </summary>
    public static readonly Color lightYellow = GetLighterColor(yellow);
    public static readonly Color lighterYellow = GetLighterColor(lightYellow);
    public static readonly Color lightestYellow = GetLighterColor(lighterYellow);
    public static readonly Color darkYellow = GetDarkerColor(yellow);
    public static readonly Color darkerYellow = GetDarkerColor(darkYellow);
    public static readonly Color darkestYellow = GetDarkerColor(darkerYellow);
    public static readonly Color desaturatedYellow = GetDesaturatedColor(yellow);

    // Limes

    public static readonly Color lime = new Color32(220, 255, 115, 255);
    /// <summary>
    /// Lime starts below full saturation at about (0.86, 1, 0.45). Its light shade averages toward
    /// 1, giving about (0.93, 1, 0.73), and its dark shade is about (0.43, 0.5, 0.23).
    /// </summary>
    public static readonly Color lightLime = GetLighterColor(lime);
    public static readonly Color lighterLime = GetLighterColor(lightLime);
    public static readonly Color lightestLime = GetLighterColor(lighterLime);
    public static readonly Color darkLime = GetDarkerColor(lime);
    public static readonly Color darkerLime = GetDarkerColor(darkLime);
    public static readonly Color darkestLime = GetDarkerColor(darkerLime);
    public static readonly Color desaturatedLime = GetDesaturatedColor(lime);

    // Chartreuses

    public static readonly Color chartreuse = new Color32(127, 255, 0, 255);
    public static readonly Color lightChartreuse = GetLighterColor(chartreuse);
    public static readonly Color lighterChartreuse = GetLighterColor(lightChartreuse);
    public static readonly Color lightestChartreuse = GetLighterColor(lighterChartreuse);
    public static readonly Color darkChartreuse = GetDarkerColor(chartreuse);
    public static readonly Color darkerChartreuse = GetDarkerColor(darkChartreuse);
    public static readonly Color darkestChartreuse = GetDarkerColor(darkerChartreuse);
    public static readonly Color desaturatedChartreuse = GetDesaturatedColor(chartreuse);

    // Greens

    public static readonly Color green = new Color32(0, 255, 0, 255);
    public static readonly Color lightGreen = GetLighterColor(green);
    public static readonly Color lighterGreen = GetLighterColor(lightGreen);
    public static readonly Color lightestGreen = GetLighterColor(lighterGreen);
    public static readonly Color darkGreen = GetDarkerColor(green);
    public static readonly Color darkerGreen = GetDarkerColor(darkGreen);
    public static readonly Color darkestGreen = GetDarkerColor(darkerGreen);
    /// <summary>
    /// Desaturated green comes out at (0.25, 0.5, 0.25) by the (c + max) / 4 rule.
    /// </summary>
    public static readonly Color desaturatedGreen = GetDesaturatedColor(green);

    // Seas

    public static readonly Color sea = new Color32(0, 255, 127, 255);
    /// <summary>
    /// Sea (0, 1, 0.498) lightens to about (0.5, 1, 0.75).
    /// </summary>
    public static readonly Color lightSea = GetLighterColor(sea);
    public static readonly Color lighterSea = GetLighterColor(lightSea);
    public static readonly Color lightestSea = GetLighterColor(lighterSea);
    public static readonly Color darkSea = GetDarkerColor(sea);
    public static readonly Color darkerSea = GetDarkerColor(darkSea);
    public static readonly Color darkestSea = GetDarkerColor(darkerSea);
    public static readonly Color desaturatedSea = GetDesaturatedColor(sea);

    // Turquoises

    public static readonly Color turquoise = new Color32(0, 255, 191, 255);
    public static readonly Color lightTurquoise = GetLighterColor(turquoise);
    public static readonly Color lighterTurquoise = GetLighterColor(lightTurquoise);
    public static readonly Color lightestTurquoise = GetLighterColor(lighterTurquoise);
    public static readonly Color darkTurquoise = GetDarkerColor(turquoise);
    public static readonly Color darkerTurquoise = GetDarkerColor(darkTurquoise);
    public static readonly Color darkestTurquoise = GetDarkerColor(darkerTurquoise);
    public static readonly Color desaturatedTurquoise = GetDesaturatedColor(turquoise);

    // Cyans

    public static readonly Color cyan = new Color32(0, 255, 255, 255);
    /// <summary>
    /// Cyan's lightest shade is (0.875, 1, 1), since red rises from 0 by half the remaining gap to
    /// 1 at each step.
    /// </summary>
    public static readonly Color lightCyan = GetLighterColor(cyan);
    public static readonly Color lighterCyan = GetLighterColor(lightCyan);
    public static readonly Color lightestCyan = GetLighterColor(lighterCyan);
    public static readonly Color darkCyan = GetDarkerColor(cyan);
    public static readonly Color darkerCyan = GetDarkerColor(darkCyan);
    public static readonly Color darkestCyan = GetDarkerColor(darkerCyan);
    public static readonly Color desaturatedCyan = GetDesaturatedColor(cyan);

    // Skys

    public static readonly Color sky = new Color32(0, 191, 255, 255);
    public static readonly Color lightSky = GetLighterColor(sky);
    public static readonly Color lighterSky = GetLighterColor(lightSky);
    public static readonly Color lightestSky = GetLighterColor(lighterSky);
    public static readonly Color darkSky = GetDarkerColor(sky);
    public static readonly Color darkerSky = GetDarkerColor(darkSky);
    public static readonly Color darkestSky = GetDarkerColor(darkerSky);
    public static readonly Color desaturatedSky = GetDesaturatedColor(sky);

    // Azures

    public static readonly Color azure = new Color32(0, 127, 255, 255);
    public static readonly Color lightAzure = GetLighterColor(azure);
    public static readonly Color lighterAzure = GetLighterColor(lightAzure);
    public static readonly Color lightestAzure = GetLighterColor(lighterAzure);
    public static readonly Color darkAzure = GetDarkerColor(azure);
    public static readonly Color darkerAzure = GetDarkerColor(darkAzure);
    public static readonly Color darkestAzure = GetDarkerColor(darkerAzure);
    public static readonly Color desaturatedAzure = GetDesaturatedColor(azure);

    // Blues

    public static readonly Color blue = new Color32(0, 0, 255, 255);
    /// <summary>
    /// The lighter chain for blue gives (0.5, 0.5, 1), (0.75, 0.75, 1) and (0.875, 0.875, 1).
    /// </summary>
    public static readonly Color lightBlue = GetLighterColor(blue);
    public static readonly Color lighterBlue = GetLighterColor(lightBlue);
    public static readonly Color lightestBlue = GetLighterColor(lighterBlue);
    public static readonly Color darkBlue = GetDarkerColor(blue);
    public static readonly Color darkerBlue = GetDarkerColor(darkBlue);
    public static readonly Color darkestBlue = GetDarkerColor(darkerBlue);
    public static readonly Color desaturatedBlue = GetDesaturatedColor(blue);

    // Hans

    public static readonly Color han = new Color32(63, 0, 255, 255);
    /// <summary>
    /// Han (0.247, 0, 1) lightens to about (0.62, 0.5, 1).
    /// </summary>
    public static readonly Color lightHan = GetLighterColor(han);
    public static readonly Color lighterHan = GetLighterColor(lightHan);
    public static readonly Color lightestHan = GetLighterColor(lighterHan);
    public static readonly Color darkHan = GetDarkerColor(han);
    public static readonly Color darkerHan = GetDarkerColor(darkHan);
    public static readonly Color darkestHan = GetDarkerColor(darkerHan);
    public static readonly Color desaturatedHan = GetDesaturatedColor(han);

    // Violets

    public static readonly Color violet = new Color32(127, 0, 255, 255);
    /// <summary>
    /// Violet (0.498, 0, 1) darkens to about (0.25, 0, 0.5).
    /// </summary>
    public static readonly Color lightViolet = GetLighterColor(violet);
    public static readonly Color lighterViolet = GetLighterColor(lightViolet);
    public static readonly Color lightestViolet = GetLighterColor(lighterViolet);
    public static readonly Color darkViolet = GetDarkerColor(violet);
    public static readonly Color darkerViolet = GetDarkerColor(darkViolet);
    public static readonly Color darkestViolet = GetDarkerColor(darkerViolet);
    public static readonly Color desaturatedViolet = GetDesaturatedColor(violet);

    // Purples

    public static readonly Color purple = new Color32(191, 0, 255, 255);
    public static readonly Color lightPurple = GetLighterColor(purple);
    public static readonly Color lighterPurple = GetLighterColor(lightPurple);
    public static readonly Color lightestPurple = GetLighterColor(lighterPurple);
    public static readonly Color darkPurple = GetDarkerColor(purple);
    public static readonly Color darkerPurple = GetDarkerColor(darkPurple);
    public static readonly Color darkestPurple = GetDarkerColor(darkerPurple);
    public static readonly Color desaturatedPurple = GetDesaturatedColor(purple);

    // Magentas

    public static readonly Color magenta = new Color32(255, 0, 255, 255);
    /// <summary>
    /// Dark magenta is (0.5, 0, 0.5), and darkest magenta is (0.125, 0, 0.125).
    /// </summary>
    public static readonly Color lightMagenta = GetLighterColor(magenta);
    public static readonly Color lighterMagenta = GetLighterColor(lightMagenta);
    public static readonly Color lightestMagenta = GetLighterColor(lighterMagenta);
    public static readonly Color darkMagenta = GetDarkerColor(magenta);
    public static readonly Color darkerMagenta = GetDarkerColor(darkMagenta);
    public static readonly Color darkestMagenta = GetDarkerColor(darkerMagenta);
    public static readonly Color desaturatedMagenta = GetDesaturatedColor(magenta);


    // Fuchsias

    public static readonly Color fuchsia = new Color32(255, 0, 191, 255);
    public static readonly Color lightFuchsia = GetLighterColor(fuchsia);
    public static readonly Color lighterFuchsia = GetLighterColor(lightFuchsia);
    public static readonly Color lightestFuchsia = GetLighterColor(lighterFuchsia);
    public static readonly Color darkFuchsia = GetDarkerColor(fuchsia);
    public static readonly Color darkerFuchsia = GetDarkerColor(darkFuchsia);
    public static readonly Color darkestFuchsia = GetDarkerColor(darkerFuchsia);
    public static readonly Color desaturatedFuchsia = GetDesaturatedColor(fuchsia);


    // Pinks

    public static readonly Color pink = new Color32(255, 0, 127, 255);
    public static readonly Color lightPink = GetLighterColor(pink);
    public static readonly Color lighterPink = GetLighterColor(lightPink);
    public static readonly Color lightestPink = GetLighterColor(lighterPink);
    public static readonly Color darkPink = GetDarkerColor(pink);
    public static readonly Color darkerPink = GetDarkerColor(darkPink);
    public static readonly Color darkestPink = GetDarkerColor(darkerPink);
    public static readonly Color desaturatedPink = GetDesaturatedColor(pink);

    // Crimsons

    public static readonly Color crimson = new Color32(255, 0, 63, 255);
    /// <summary>
    /// Crimson (1, 0, 0.247) lightens to about (1, 0.5, 0.62).
    /// </summary>
    public static readonly Color lightCrimson = GetLighterColor(crimson);
    public static readonly Color lighterCrimson = GetLighterColor(lightCrimson);
    public static readonly Color lightestCrimson = GetLighterColor(lighterCrimson);
    public static readonly Color darkCrimson = GetDarkerColor(crimson);
    public static readonly Color darkerCrimson = GetDarkerColor(darkCrimson);
    public static readonly Color darkestCrimson = GetDarkerColor(darkerCrimson);
    public static readonly Color desaturatedCrimson = GetDesaturatedColor(crimson);

    /// <summary>
    /// These six swatches, like black, white and clear below, are used as declared with no derived
    /// shades; after them only grey and sepia get variants.
    /// </summary>
    public static readonly Color brass = new Color32(191, 151, 96, 255);
    public static readonly Color copper = new Color32(196, 136, 124, 255);
    public static readonly Color gold = new Color32(229, 191, 0, 255);
    public static readonly Color silver = new Color32(203, 203, 203, 255);
    public static readonly Color celadon = new Color32(172, 255, 175, 255);
    public static readonly Color peach = new Color32(255, 159, 127, 255);

    // Greys

    public static readonly Color grey = new Color32(127, 127, 127, 255);
    /// <summary>
    /// Grey has zero saturation, so halving it changes nothing: lightGrey, lighterGrey and
    /// lightestGrey all equal grey at about 0.498 per channel. Only the dark chain moves, to about
    /// 0.249, 0.125 and 0.062. For the same reason desaturatedGrey equals darkGrey.
    /// </summary>
    public static readonly Color lightGrey = GetLighterColor(grey);
    public static readonly Color lighterGrey = GetLighterColor(lightGrey);
    public static readonly Color lightestGrey = GetLighterColor(lighterGrey);
    public static readonly Color darkGrey = GetDarkerColor(grey);
    public static readonly Color darkerGrey = GetDarkerColor(darkGrey);
    public static readonly Color darkestGrey = GetDarkerColor(darkerGrey);
    public static readonly Color desaturatedGrey = GetDesaturatedColor(grey);

    // Sepias

    public static readonly Color sepia = new Color32(127, 101, 63, 255);
    /// <summary>
    /// Sepia's largest channel is red at about 0.498, so its light shade averages toward that,
    /// giving about (0.498, 0.447, 0.373). The lighter chain never gets brighter than the original.
    /// </summary>
    public static readonly Color lightSepia = GetLighterColor(sepia);
    public static readonly Color lighterSepia = GetLighterColor(lightSepia);
    public static readonly Color lightestSepia = GetLighterColor(lighterSepia);
    public static readonly Color darkSepia = GetDarkerColor(sepia);
    public static readonly Color darkerSepia = GetDarkerColor(darkSepia);
    public static readonly Color darkestSepia = GetDarkerColor(darkerSepia);
    /// <summary>
    /// The (c + max) / 4 rule gives about (0.249, 0.224, 0.186).
    /// </summary>
    public static readonly Color desaturatedSepia = GetDesaturatedColor(sepia);

    // Black and white

    public static readonly Color black = new Color32(0, 0, 0, 255);
    public static readonly Color white = new Color32(255, 255, 255, 255);

    // Transparent

    public static readonly Color clear = new Color32(0, 0, 0, 0);

	/// <summary>
	/// Picks through Nyx.Choice from colors. As declared, that array holds only the 31 base
	/// swatches, so no derived light or dark variant and not clear can come back.
	/// </summary>
	public static Color GetRandomColor(){
		return Nyx.Choice(colors);
	}

    /// <summary>
    /// Declared last because it reads every base swatch above; placed above them, it would be
    /// filled with default, all-zero colors. It lists the 21 family bases, the six extra swatches,
    /// white, black, grey and sepia.
    /// </summary>
    public static Color[] colors = {
        red, flame, orange, amber, yellow, lime,
        chartreuse, green, sea, turquoise, cyan, sky,
        azure, blue, han, violet, purple, fuchsia,
        magenta, pink, crimson, brass,
        copper, gold, silver, celadon, peach,
        white, black, grey, sepia
    };

}
}
