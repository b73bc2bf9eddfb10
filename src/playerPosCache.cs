/*
 * Stores nine floats that are read by fixed index from an array, plus a run flag.
 */
using UnityEngine;
using System;
using Object=UnityEngine.Object;

public class playerPosCache{

	public float x;
	public float z;
	public float fx;
	public float fz;
	public float dx;
	public float dz;
	public float speed;
	public float endx;
	public float endz;
	public bool run = true;
	
	/// <summary>
	/// Requires at least nine elements in aa.
	/// </summary>
	public void Init(float[] aa, bool doRun = true){
		x = aa[0];
		z = aa[1];
		fx = aa[2];
		fz = aa[3];
		dx = aa[4];
		dz = aa[5];
		speed = aa[6];
		endx = aa[7];
		endz = aa[8];
		run = doRun;
	}
}
