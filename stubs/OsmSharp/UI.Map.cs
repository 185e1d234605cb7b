// Stand-in for OsmSharp's Android map UI (no rendering): OsmSharp.UI.Map, the map with its layers (which keep
// their sources and nothing is drawn) and the map renderer, which only builds the view for a centre and zoom.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using OsmSharp.Math.Geo;
using OsmSharp.Math.Geo.Projections;
using OsmSharp.UI.Map.Layers;
using OsmSharp.UI.Renderer;
using OsmSharp.UI.Renderer.Scene;

namespace OsmSharp.UI.Map
{
    public class Map
    {
        private readonly List<Layer> _layers = new List<Layer>();

        public Map()
        {
            Projection = new WebMercator();
            Layers = new ReadOnlyCollection<Layer>(_layers);
        }

        public IProjection Projection { get; private set; }

        // The layers in drawing order, the first at the bottom.
        public IList<Layer> Layers { get; private set; }

        public void AddLayer(Layer layer)
        {
            if (layer == null)
            {
                throw new ArgumentNullException(nameof(layer));
            }
            _layers.Add(layer);
        }

        public bool RemoveLayer(Layer layer)
        {
            return _layers.Remove(layer);
        }

        // Closes every layer (a scene layer releases its map file) and empties the map.
        public void Close()
        {
            foreach (var layer in _layers)
            {
                layer.Close();
            }
            _layers.Clear();
        }
    }

    public class MapRenderer<TTarget>
    {
        public MapRenderer(Renderer2D<TTarget> renderer)
        {
            if (renderer == null)
            {
                throw new ArgumentNullException(nameof(renderer));
            }
            Renderer = renderer;
        }

        public Renderer2D<TTarget> Renderer { get; private set; }

        // The view of a width x height pixel target showing the map at the given zoom factor around
        // the given centre.
        public View2D Create(double width, double height, Map map, float zoomFactor, GeoCoordinate center,
            bool xInverted, bool yInverted)
        {
            if (map == null)
            {
                throw new ArgumentNullException(nameof(map));
            }
            var scenePoint = map.Projection.ToPixel(center);
            return View2D.CreateFrom(scenePoint[0], scenePoint[1], width, height, zoomFactor, xInverted, yInverted);
        }
    }
}

namespace OsmSharp.UI.Map.Layers
{
    public abstract class Layer
    {
        // Releases what the layer holds; a closed layer can still be added again.
        public virtual void Close()
        {
        }
    }

    // Tiles fetched from a URL template ({0} zoom, {1} x, {2} y). No tile is fetched here.
    public class LayerTile : Layer, IDisposable
    {
        public LayerTile(string tilesUrl, int tilesCacheSize)
        {
            if (tilesUrl == null)
            {
                throw new ArgumentNullException(nameof(tilesUrl));
            }
            TilesUrl = tilesUrl;
            TilesCacheSize = tilesCacheSize;
        }

        public string TilesUrl { get; private set; }

        public int TilesCacheSize { get; private set; }

        // There is no tile cache to release; the layer stays usable, as the app adds it again.
        public void Dispose()
        {
        }
    }

    public class LayerScene : Layer
    {
        public LayerScene(Scene2D scene)
        {
            if (scene == null)
            {
                throw new ArgumentNullException(nameof(scene));
            }
            Scene = scene;
        }

        public Scene2D Scene { get; private set; }

        public override void Close()
        {
            Scene.Close();
        }
    }

    public class LayerPrimitives : Layer
    {
        private readonly List<Polyline> _primitives = new List<Polyline>();

        public LayerPrimitives(IProjection projection)
        {
            if (projection == null)
            {
                throw new ArgumentNullException(nameof(projection));
            }
            Projection = projection;
            Primitives = new ReadOnlyCollection<Polyline>(_primitives);
        }

        public IProjection Projection { get; private set; }

        public IList<Polyline> Primitives { get; private set; }

        public void AddPolyline(GeoCoordinate[] points, int width, int argb)
        {
            if (points == null)
            {
                throw new ArgumentNullException(nameof(points));
            }
            _primitives.Add(new Polyline((GeoCoordinate[])points.Clone(), width, argb));
        }

        public class Polyline
        {
            public Polyline(GeoCoordinate[] points, int width, int argb)
            {
                Points = points;
                Width = width;
                Argb = argb;
            }

            public GeoCoordinate[] Points { get; private set; }

            public int Width { get; private set; }

            public int Argb { get; private set; }
        }
    }
}

namespace OsmSharp.UI.Map.Styles
{
    // The app imports this namespace without naming anything in it; this keeps the namespace present.
    internal static class StylesNamespace
    {
    }
}
