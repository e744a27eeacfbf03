/*
 * Inherits the empty Localize, so enabling it changes nothing.
 */
using UnityEngine;

public class tk2dSpriteLocalizer : tk2dLocalizer {

}
