/*
 * Holds an ordered list of GrpLst frames, starting with the one passed to the constructor; frames
 * are read by index or as an array, replaced or appended, and one matrix can be applied to every
 * frame at once.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;


namespace _2dGrph
{
	[Serializable()]
	public class Anim
	{
		public ArrayList frameList;
		public GrpLst Ori;
		public int nFrames;
		
		public Anim(GrpLst o)
		{
			frameList = new ArrayList();
			Ori = o;
			frameList.Add(o);
		}

		/// <summary>
		/// Walks the list counting positions, so any index with no match, including a negative one
		/// or one equal to Count, gives null.
		/// </summary>
		public GrpLst getFrame(int i)
		{
			if(i<= frameList.Count)
			{
				int j=0;
				foreach(GrpLst o in frameList)
				{
					if(i==j)
						return o;
					j++;				
				}
			}
			return null;
		}
		public GrpLst[] getFrameArray()
		{
			GrpLst[] a  = new GrpLst[frameList.Count];
			if(frameList.Count > 0)
			{
				int c = 0;
				foreach( GrpLst d in frameList)
				{
					a[c] = d;
					c++;
				}
			}
			return a;
		}

		public bool setFrame(int i, GrpLst o)
		{
			if(i <frameList.Count)
			{
				frameList.RemoveAt(i);
				frameList.Insert(i, o);
				return true;
			}
			else
			{
				frameList.Add(o);
				return false;
			}
		}
		public void addFrame(GrpLst o)
		{
			frameList.Add(o);
		}
		public void Clear()
		{
			frameList.Clear();
		}
		public void allTransform(Matrix mt)
		{
			foreach(GrpLst o in frameList)
				o.TransformaLL(mt);
		}
	}
}
