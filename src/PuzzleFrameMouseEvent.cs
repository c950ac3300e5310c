/*
 * Binds the generic mouse event component to PuzzleFrame targets, as frameClick expects.
 */
using SelbeRio.Events;

public class PuzzleFrameMouseEvent : GenericMouseEvent<PuzzleFrame>
{}
