/*
 * Spawns particleNum sprites at one point, at the screen centre if center is set, each with a
 * random velocity. Update moves them under drag and gravity and destroys the GameObject once life
 * runs out. OnGUI draws them with alpha fading as life falls. Both stop while timeScale is 0.
 * Positions are kept in integer thousandths of a pixel.
 */
using UnityEngine;

[System.Serializable]
public class GUIParticle : MonoBehaviour{
	
	public Texture tex;

	public int particleNum;
	public int gravity;
	public int[] initialMin;
	public int[] initialMax;
	public int[] initialPos;
	
	public int[] px;
	public int[] py;
	
	public int[] dpx;
	public int[] dpy;
	
	public int[] vx;
	public int[] vy;
	
	public float life;
	public float firstLife;
	
	public bool center;
	public Vector2 texSize;

	virtual public void  Start (){
		if(center){
			initialPos[0] = (int)(Screen.width * 0.5f);
			initialPos[1] = (int)(Screen.height * 0.5f);
		}
		firstLife = life;
		px = new int[particleNum];
		py = new int[particleNum];
		dpx = new int[particleNum];
		dpy = new int[particleNum];
		vx = new int[particleNum];
		vy = new int[particleNum];
		
		for(var i = 0; i < px.Length; i++){
			px[i] = initialPos[0];
			py[i] = initialPos[1];
			// The positions are scaled by 1000 so integer steps keep sub-pixel motion; the
			// velocities are in thousandths of a pixel per second, so a vx of 60000 moves 60
			// pixels per second.
			dpx[i] = initialPos[0] * 1000;
			dpy[i] = initialPos[1] * 1000;
			vx[i] = Random.Range(initialMin[0],initialMax[0]);
			vy[i] = Random.Range(initialMin[1],initialMax[1]);						
		}
	}

	virtual public void  OnGUI (){
	
		if(Time.timeScale == 0)return;
	
		GUI.depth = -2;
		if(life <= 0)return;
		
		// Alpha follows the share of life left; for example, life 1 of 2 gives 0.5.
		var ratio = Mathf.Clamp01(life / firstLife);
		
		var c = GUI.color;
		c.a = ratio;
		GUI.color = c;
		
		for(var i = 0; i < px.Length; i++)
			GUI.DrawTexture(new Rect(px[i] - texSize.x * 0.5f , py[i] - texSize.y * 0.5f , texSize.x , texSize.y),tex);		
	}

	virtual public void  Update (){
		if(Time.timeScale == 0)return;
		if(life <= 0){
			Destroy(gameObject);
			return;
		}
		
		for(var i = 0; i < px.Length; i++){
			dpx[i] = (int)(dpx[i] + vx[i]*Time.deltaTime);
			// Gravity is added to both position and velocity each frame.
			dpy[i] = (int)(dpy[i] + vy[i]*Time.deltaTime + gravity * Time.deltaTime);
			
			// Drag takes 70% of the velocity per second, scaled by deltaTime and truncated to an
			// int.
			vx[i] = (int)(vx[i] - vx[i] * 0.7f * Time.deltaTime);
			vy[i] = (int)(vy[i] - vy[i] * 0.7f * Time.deltaTime);
			vy[i] = (int)(vy[i] + gravity * Time.deltaTime);
		
			px[i] = (int)(dpx[i] * 0.001f);
			py[i] = (int)(dpy[i] * 0.001f);
		}
		
		life -= Time.deltaTime;
	}

}
