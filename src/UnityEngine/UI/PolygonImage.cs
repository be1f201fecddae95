/*
 * Swaps the four-vertex quad of a Simple Image for the sprite's own polygon mesh, so only the
 * sprite's outline is drawn. Each sprite vertex is normalized against the sprite bounds and
 * stretched across the Image's rectangle, keeping its atlas UV and taking the Image color.
 */
using System.Collections.Generic;

namespace UnityEngine.UI {
    [AddComponentMenu("UI/Effects/PolygonImage", 16)]
    [RequireComponent(typeof(Image))]
    public class PolygonImage : BaseMeshEffect {
        protected PolygonImage() {
        }

        public override void ModifyMesh(VertexHelper vh) {
            var image = GetComponent<Image>();

            if (image.type != Image.Type.Simple) {
                return;
            }

            var source = image.overrideSprite;
            // Six indices are two triangles, a plain quad, so replacing the mesh would gain
            // nothing.
            if (source == null || source.triangles.Length == 6) {
                return;
            }

            if (vh.currentVertCount != 4) {
                return;
            }

            var vertex = new UIVertex();
            // Vertices 0 and 2 are opposite corners of the quad and bound the rectangle that
            // sprite vertices are mapped into.
            vh.PopulateUIVertex(ref vertex, 0);
            var pos1 = vertex.position;
            vh.PopulateUIVertex(ref vertex, 2);
            var pos2 = vertex.position;

            // Get vertex and triangle array of source data.

            var c0 = source.vertices.Length;
            var vertices = new List<UIVertex>(c0);
            var size = source.bounds.size;
            var center = source.bounds.center;
            // convert 1/width to width/1 to change division to multiplication.
            var wh = new Vector2(1 / size.x, 1 / size.y);
            for (var i = 0; i < c0; i++) {
                vertex = new UIVertex();
                // With bounds size 2 and center 0, a vertex at x = -1 gives u = 0 and lands on
                // pos1.x, while x = 1 gives u = 1 and lands on pos2.x.
                var u = (source.vertices[i].x - center.x) * wh.x + 0.5f;
                var v = (source.vertices[i].y - center.y) * wh.y + 0.5f;
                vertex.position = new Vector2(Mathf.Lerp(pos1.x, pos2.x, u), Mathf.Lerp(pos1.y, pos2.y, v));
                vertex.color = image.color;
                // Keeping the sprite's own UV preserves its atlas mapping, and the Image color
                // carries the tint.
                vertex.uv0 = source.uv[i];
                vertices.Add(vertex);
            }

            var c1 = source.triangles.Length;
            var triangles = new List<int>(c1);
            for (var i = 0; i < c1; i++) {
                // Sprite indices are stored as ushort and are widened to int here for the vertex
                // stream.
                triangles.Add(source.triangles[i]);
            }

            // Clearing first makes the polygon replace the quad instead of being added alongside
            // it.
            vh.Clear();
            vh.AddUIVertexStream(vertices, triangles);
        }
    }
}
