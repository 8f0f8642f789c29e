/*
 * Keeps list snapshots in a ring: add2Buff stores a copy at idx, wrapping to slot 0 when full, and
 * getBuff steps idx back one, wrapping from 0 to the last slot; with size 3 and four adds, getBuff
 * returns slot 0, then slot 2.
 */
namespace _2dGrph
{
	public class UndoBuffer
	{
		public ExtGrpLst[] undoList;
		public int idx;
		public int buffSize;
		public bool almostOne;
		public UndoBuffer(int i)
		{
			if(i>0)
			{
				buffSize = i;
				undoList = new ExtGrpLst[i];
			}
			else
				buffSize = 0;
			idx = 0;
			almostOne = false;
		}
		public void add2Buff(ExtGrpLst g)
		{
			if(g!=null)
			{
				ExtGrpLst aux = new ExtGrpLst();
				aux.list = g.CopyList();		

				if(idx == buffSize)
					idx =0;
				undoList[idx]= aux;
				idx ++;
				almostOne = true;
			}
		}
		public ExtGrpLst getBuff()
		{
			if(idx == 0)
				idx= buffSize;
			idx--;
			return undoList[idx];
		}
	

	}
}
