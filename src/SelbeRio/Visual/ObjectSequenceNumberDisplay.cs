/*
 * Shows a non-negative integer as digits, with one ObjectSequence per digit position. Update
 * redraws whenever currentNumber changes or reDraw is set, in edit mode too.
 */
using UnityEngine;
using SelbeRio.Common;

namespace SelbeRio.Visual
{
[ExecuteInEditMode]
public class ObjectSequenceNumberDisplay : MonoBehaviour {

	public ObjectSequence[] numbers;
	public int spritesStartFrom;
	public int currentNumber;
	private int oldCurrentNumber;
	
	public bool reDraw = true;

	public virtual void setNumber(int number){
		// Returns early only when the number has not changed and no redraw was asked for.
		if (number == currentNumber && oldCurrentNumber == number && !reDraw) {
			return;
		}
		
		if (number < 0) {
			Debug.LogWarning ("Cannot display " + number + ". Value must be positive.");
			return;
		}
		string num = number.ToString();
		
		// For example, 1234 on three digits is refused with a warning.
		if (num.Length > numbers.Length) {
			Debug.LogWarning("Cannot display " + num + ". Maximum amount of digits is: " + numbers.Length);
			return;
		}

		// Pads on the left so that each digit slot gets a character. With three slots, 42 becomes
		// "042".
		while (num.Length < numbers.Length) {
			num = "0" + num;
		}

		//enable all nums
		foreach (ObjectSequence o in numbers) {
			o.gameObject.SetActive(true);
		}
		bool beginDisplay=false;
		// Leading zeros are hidden until the first non-zero digit; every later zero stays visible.
		// Each slot shows the child at its digit minus spritesStartFrom.
		for (int i=0;i<numbers.Length;i++) {
			int pow=int.Parse(num[i].ToString());
			if (pow==0 && !beginDisplay){
				numbers[i].gameObject.SetActive(false);	
			}
			else{
				beginDisplay=true;
			}
			numbers[i].setCurrentChildIndex(pow - spritesStartFrom);
		}
		// When every digit is zero, the last slot is shown with zero, so 0 displays as a single
		// "0".
		if (!beginDisplay){
			numbers[numbers.Length-1].setCurrentChildIndex(0 - spritesStartFrom);
			numbers[numbers.Length-1].gameObject.SetActive(true);
		}
		oldCurrentNumber = number;
		currentNumber = number;
	}

	protected virtual void Update() {
		if (numbers == null || numbers.Length == 0)
			return;

		if ((oldCurrentNumber != currentNumber) || reDraw) {
			setNumber(currentNumber);
			reDraw = false;
		}
	}
	
}
}
