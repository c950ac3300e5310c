/*
 * Turns an interface action into a virtual element made of an element type and the number at the
 * end of the action's target.
 */
using System;
using SelbeRio.Interface.CapitolInterface;
using SelbeRio.Interface.InterfacePlayList;
using SelbeRio.Interface.Navigation;

public class InterfaceActionNameParser : IInterfaceActionNameParser
{
	public IElement parse(InterfaceAction action){
		if (action.type == ActionType.NONE) {
			return null;
		}
		// Takes the text after the last "part" and parses it. For example, "cap2part3" splits into
		// "cap2" and "3", giving 3. A target without "part" is parsed whole, and non-numeric text
		// throws.
		int index = int.Parse(action.target.Split(new string[]{"part"}, StringSplitOptions.None) [action.target.Split (new string[]{"part"}, StringSplitOptions.None).Length - 1]);
		// Only a MOVIE action with subtype PART becomes LESSON; every other type or subtype
		// becomes GAME.
		CapElementType eType = action.type == ActionType.MOVIE ? (action.subType == ActionSubType.PART ? CapElementType.LESSON : CapElementType.GAME) : CapElementType.GAME;
		
		return new VirtualElement (eType, index);
	}
}
