/*
 * Adds rectangle selection, a copy list and editing of selected GrpObj shapes to a GrpLst.
 * almostOneSelected gates most methods, so selection or selectAll must run before they act. Edits
 * change the shapes in list in place, while the get...List methods build detached copies with
 * moved or transformed points and leave list untouched. cpList holds the copies made by
 * cpSelected, which rmSelected, pasteSelected and moveUp use to delete and re-add shapes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace _2dGrph
{
	/// <summary>
	/// Polygon list with a shared selection state; almostOneSelected is true once at least one
	/// shape is selected.
	/// </summary>
	[Serializable()]
	public class ExtGrpLst : GrpLst
	{
		public ArrayList cpList;

		public bool almostOneSelected;
		
	
		public ExtGrpLst() : base()
		{
			this.list= new ArrayList();
			this.cpList = new ArrayList();
			this.almostOneSelected = false;
		}

		/// <summary>
		/// Every shape's selection is reset first; a shape becomes selected when any of its points
		/// lies in r, each such point's index is passed to addPointSelected, and selectedObj ends
		/// up as the last shape hit.
		/// </summary>
		public void selection(Rectangle r)
		{
			this.almostOneSelected = false;
			int i=0,j;
			this.almostOneSelected = false;
			GrpObj o;
			foreach(Object do2 in list)
			{
				o= (GrpObj)do2;
				o.pointsSelected.Clear();
				o.selected = false;
				j= 0;
				foreach( PointF p in o.pointList)
				{
					// Coordinates are truncated to int before the test, so (3.7, 2.2) is checked
					// as (3, 2); Rectangle.Contains excludes the right and bottom edges.
					if(r.Contains(new Point((int)p.X,(int)p.Y)))
					{
						o.addPointSelected(j);
						
						o.selected = true;
						almostOneSelected = true;
						selectedObj = o;
					}
					j++;
				}
				
				i++;
			}
			
		}
		public void Transform(Matrix mt)
		{
			foreach(Object o in list)
				if(((GrpObj)o).selected)
					((GrpObj)o).Transform(mt);
		}
		public void moveSelected(float dx, float dy)
		{
			foreach(Object o in list)
				if(((GrpObj)o).selected)
					((GrpObj)o).Move(dx,dy);
		}
		/// <summary>
		/// The selected shapes are copied into cpList before removal, and removal goes through a
		/// second list because list cannot change while it is being enumerated.
		/// </summary>
		public void rmSelected()
		{
			ArrayList a= new ArrayList();
			if(almostOneSelected)
			{
				this.cpSelected();
				foreach(Object o in list)
					if(((GrpObj)o).selected) 
						a.Add(o);
				foreach(Object o in a)
					list.Remove(o);
				a.Clear(); 
			}
		}
		/// <summary>
		/// Builds new GrpObj copies so later edits to the originals do not reach cpList; the point
		/// list is cloned and color, centerPoint, centerColor and filled are copied.
		/// </summary>
		private void cpSelected()
		{
			if(cpList.Count > 0)
				cpList.Clear();
			GrpObj go;
			foreach( GrpObj o in list)
				if(o.selected)
				{
					go = new GrpObj();
					go.pointList= (ArrayList) o.pointList.Clone();
					go.color = o.color;
					go.centerPoint = o.centerPoint;
					go.centerColor = o.centerColor;
					go.filled = o.filled;
					cpList.Add(go);
				}
			
		
		}
		/// <summary>
		/// Appends cpList's shapes as the new selection, then copies that selection again so cpList
		/// never holds objects that now sit in list.
		/// </summary>
		private void pasteSelected()
		{
			this.undoSelection();
			if(cpList.Count > 0)
			{
				almostOneSelected = true;
				foreach(GrpObj o in cpList)
				{
					list.Add(o);
					o.selected = true;
				}
			}
			this.cpSelected();
		}
		public void cutSelectedPoints()
		{
			if(almostOneSelected)
			{
				foreach(GrpObj o in list)
					if(o.selected)
					{
						ArrayList al = new ArrayList();
						int nSelection = o.pointsSelected.Count;
						// Points are only cut when at least three would remain: 5 points with 2
						// selected keep 3, while 4 points with 2 selected are left whole.
						if(nSelection > 0 & o.pointList.Count - nSelection > 2)
						{

							// Unselected points are gathered first and written back afterwards,
							// because pointList cannot be cleared while it is being enumerated.
							foreach(PointF p in o.pointList)
								if(!o.isSelected(p))
								{
									PointF sp= new PointF();
									sp.X = p.X;
									sp.Y = p.Y;
									al.Add(sp);
								}
									
							o.pointList.Clear();
							foreach(PointF p in al)
							{
								PointF pp = new PointF();
								pp.X = p.X;
								pp.Y = p.Y;
								o.pointList.Add(pp);

							}
							o.pointsSelected.Clear();
						}
					}
			}
		}
		public void addPoints()
		{
			if(almostOneSelected)
			{
				foreach(GrpObj o in list)
					if(o.selected)
					{
						int nSelection = o.pointsSelected.Count;
						// Acts only when exactly one point is selected: a point offset by (10, 10)
						// from it is inserted at its index, pushing the selected point one place
						// later.
						if(nSelection == 1)
						{
							foreach(int i in o.pointsSelected)
							{
								PointF p = o.getSelectedPoint(i);
								PointF q = new PointF();
								q.X=p.X+ 10; q.Y=p.Y+ 10;
								o.pointList.Insert(i,q);
							}
						}
					}
			}
		}

		public void undoSelection()
		{
			if(almostOneSelected)
			{
				foreach(GrpObj o in list)
					o.selected = false;
				almostOneSelected = false;
			}

		}
		
		/// <summary>
		/// Returns point-only copies of the selected shapes shifted by (dx, dy), so a move can be
		/// previewed without changing list; colors are not copied.
		/// </summary>
		public  ArrayList getSelectedTarsformedList(float dx, float dy)
		{
			ArrayList a = new ArrayList();
			if(almostOneSelected)
			{
				GrpObj o,aux;
				foreach(GrpObj do2 in list)
				{
					o= (GrpObj) do2;
					if(o.selected)
					{
						aux = new GrpObj();
						foreach(PointF po in o.pointList)
						{
							PointF p = new PointF(0,0);
							p.X= po.X+dx;
							p.Y = po.Y+dy;
							aux.pointList.Add(p);
						}
						a.Add(aux);
					}
				}
			}
			return a;
		}
		
			
		
		

		public ArrayList getSelectedList()
		{
			ArrayList a = new ArrayList();
			if(almostOneSelected)
			{
				GrpObj o,aux;
				foreach(GrpObj do2 in list)
				{
					o= (GrpObj) do2;
					if(o.selected)
					{
						aux = new GrpObj();
						foreach(PointF po in o.pointList)
						{
							PointF p = new PointF(0,0);
							p.X= po.X;
							p.Y = po.Y;
							aux.pointList.Add(p);
						}
						aux.color= o.color;
						aux.centerColor = o.centerColor;
						aux.centerPoint = o.centerPoint;
						a.Add(aux);
					}
				}
			}
			return a;
		}
		
		public ArrayList getSelectedTarsformedList(Matrix mt)
		{
			ArrayList a = new ArrayList();
			if(almostOneSelected)
			{
				GrpObj o,aux;
				foreach(GrpObj do2 in list)
				{
					o= (GrpObj) do2;
					if(o.selected)
					{
						aux = new GrpObj();
						foreach(PointF po in o.pointList)
						{
							PointF p = new PointF(0,0);
							p.X= po.X;
							p.Y = po.Y;
							aux.pointList.Add(p);
						}
						// The matrix is applied to the copy, so the selected shapes themselves
						// stay as they are.
						aux.Transform(mt);
						a.Add(aux);
					}
				}
			}
			return a;
		}
		
		/// <summary>
		/// Like the shifted copy above, but only points for which isSelected is true move by (dx,
		/// dy).
		/// </summary>
		public ArrayList getSelectedPointMovedList(float dx, float dy)
		{
			ArrayList a = new ArrayList();
			if(almostOneSelected)
			{
				GrpObj o,aux;
				foreach(GrpObj do2 in list)
				{
					o= (GrpObj) do2;
					if(o.selected)
					{
						aux = new GrpObj();
						foreach(PointF po in o.pointList)
						{
							PointF p = new PointF(0,0);
							if(o.isSelected(po))
							{
								p.X= po.X +dx;
								p.Y = po.Y+dy;
							}
							else
							{
								p.X= po.X;
								p.Y = po.Y;
							}
							aux.pointList.Add(p);
						}
						a.Add(aux);
					}
				}
			}
			return a;
		}
		
		public void moveSelectedPoints(float dx, float dy)
		{
			foreach(Object o in list)
				if(((GrpObj)o).selected)
					((GrpObj)o).moveSelectedPoints(dx,dy);
					
		}
		public void selectionCenterColor(Color c)
		{
			if(almostOneSelected)
			{
				foreach(GrpObj o in list)
					if(((GrpObj)o).selected)
						((GrpObj)o).centerColor = c;
			}
				
		}
		public void selectionColor(Color c)
		{
			if(almostOneSelected)
			{
				foreach(GrpObj o in list)
					if(((GrpObj)o).selected)
						((GrpObj)o).color = c;
			}
				
		}
		public void selectAll()
		{
			foreach(GrpObj o in list)
				((GrpObj)o).selected = true;
			almostOneSelected = list.Count > 0;
		}
		public void selectionCenterPoint(Point p)
		{
			if(almostOneSelected)
			{
				foreach(GrpObj o in list)
					if(((GrpObj)o).selected)
						((GrpObj)o).centerPoint= p;
			}
		}
		/// <summary>
		/// Removing the selected shapes and pasting copies back puts them at the end of list, in
		/// their former order and still selected.
		/// </summary>
		public void moveUp()
		{
			if(almostOneSelected)
			{
				cpSelected();
				rmSelected();
				pasteSelected();
			}
		}
		/// <summary>
		/// Deselects each selected shape and, when none of its points has a negative X, adds a
		/// selected copy reflected about the vertical line through its smallest X; a point at X = 0
		/// also prevents the copy.
		/// </summary>
		public void Xmirror()
		{
			if(almostOneSelected)
			{
				ArrayList addLacarro = new ArrayList();
				foreach(GrpObj o in list)
				{
					if(o.selected)
					{
						o.selected = false;
						PointF [] tmp = new PointF[o.pointList.Count];
						int idx=0;
						float minx = -1, newx;
						//find the new object
						foreach(PointF p in o.pointList)
						{
							if(p.X < 0) //don't touch this object
							{
								minx = -1;
								break;
							}
							if(minx<0 | minx>p.X)
								minx = p.X;
							newx = -1*p.X;
							PointF m = new PointF(newx,p.Y);
							tmp[idx] = m;
							idx ++;
						}
						//create new object
						if(minx>0)
						{
							// mirror object
							GrpObj ni = new GrpObj();
						
							ni.addPoints(tmp);
							ni.selected= true;
							ni.color = o.color;
							ni.centerPoint = o.centerPoint;
							ni.centerColor = o.centerColor;
							// Negating X and then adding 2*minx gives x' = 2*minx - x; for X from
							// 10 to 30 the copy spans -10 to 10, touching the original at X = 10.
							ni.Move(minx*2,0.0f);  // move the new polygon to the original position
							addLacarro.Add(ni);
						}
					}
				}
				// New shapes are added after the loop because list cannot change while it is
				// enumerated.
				list.AddRange(addLacarro);

			}

		}
		
		/// <summary>
		/// Same as Xmirror along Y: the copy is reflected about the horizontal line through the
		/// smallest Y, giving y' = 2*miny - y.
		/// </summary>
		public void Ymirror()
		{
			if(almostOneSelected)
			{
				ArrayList addLacarro = new ArrayList();
				foreach(GrpObj o in list)
				{
					if(o.selected)
					{
						o.selected = false;
						PointF [] tmp = new PointF[o.pointList.Count];
						int idx=0;
						float miny = -1, newy;
						//find the new object
						foreach(PointF p in o.pointList)
						{
							if(p.Y < 0) //don't touch this object
							{
								miny = -1;
								break;
							}
							if(miny<0 | miny>p.Y)
								miny = p.Y;
							newy = -1*p.Y;
							PointF m = new PointF(p.X,newy);
							tmp[idx] = m;
							idx ++;
						}
						//create new object
						if(miny>0)
						{
							// mirror object
							GrpObj ni = new GrpObj();
						
							ni.addPoints(tmp);
							ni.selected= true;
							ni.color = o.color;
							ni.centerPoint = o.centerPoint;
							ni.centerColor = o.centerColor;
							ni.Move(0.0f,miny*2);  // move the new polygon to the original position
							addLacarro.Add(ni);

						}
					}
				}
				list.AddRange(addLacarro);


			}
		}


	}
}
