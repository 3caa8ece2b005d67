using UnityEngine;

public class GUIManager : MonoBehaviour {
	#region CALCULE RECT
	private float factorX;
	private float factorY;
	
	protected float bwidth = 1024;
	protected float bheight = 768;
	
	
	//Calcula la relacion entre la resolucion Base contra Resolucion Actual =0	
	protected void ReadyFactors()
	{
		factorX = Screen.width / bwidth;
		factorY = Screen.height / bheight;
	}
	
	protected Rect CalculeRectTo(Rect rect)
	{
		return new Rect(rect.x * factorX, (bheight-rect.y-rect.height) * factorY, rect.width * factorX, 
						rect.height * factorY);
	}
	
	protected Vector2 CalculeVector2(Vector2 vect)
	{//en los GUItEXT el pixel invierte la Y, este es por esto la diferencia
		return new Vector2(vect.x * factorX, (bheight - vect.y) * factorY);	
	}
	
	protected Rect CalculeDebugger(Rect rect)
	{
		return new Rect(rect.x, Screen.height -rect.y - rect.height, rect.width , rect.height );
	}
	
	#endregion

}
