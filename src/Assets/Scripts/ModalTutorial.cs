/*
 * Declares the options for a tutorial modal: a close-button callback.
 */
using System;
using Dorroto.PriveFenClient.PuzzleGame;

public class ModalTutorialOptions : ModalBaseOptions {
  public Action closeButtonDelegate;
}
