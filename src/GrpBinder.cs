using System;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization;


namespace _2dGrph
{
	/// <summary>
	/// Lets the Loaders read only the types that a .frame or .anim file holds; any other type
	/// in the file stops the load.
	/// </summary>
	public class GrpBinder : SerializationBinder
	{
		private static Type[] types = {typeof(Anim), typeof(GrpLst), typeof(ExtGrpLst), typeof(GrpObj),
			typeof(ArrayList), typeof(PointF), typeof(Point), typeof(Color)};

		public override Type BindToType(string assemblyName, string typeName)
		{
			foreach(Type t in types)
				if(t.FullName == typeName)
					return t;
			throw new SerializationException("Not a frame or animation type: " + typeName);
		}
	}
}
