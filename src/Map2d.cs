/*
 * Generic 2D grid stored in a flat array in row order, so cell (x, y) sits at index y * width + x.
 * It offers integer and float indexers, edge-clamped lookup, neighbour gathering and a search for
 * every top-left origin where a rectangular block of cells is all null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletec
{
  public class Map2d<T>
  {
    public Map2d(Vector2 size)
    {
      Size = size;
      // The element count is the product of the float sizes, truncated; for example, a 4 by 3 size
      // gives 12 cells.
      int numOfElements = (int)(Size.y * Size.x);
      Elements = new T[numOfElements];
    }

    public T[] Elements { get; private set; }

    public Vector2 Size { get; private set; }

    public T this[int x, int y]
    {
      // For example, on a grid 4 wide, (1, 2) is index 9. x is not checked against the width, so
      // (4, 0) reads index 4, which is cell (0, 1).
      get { return Elements[(int)(y * Size.x + x)]; }
      set
      {
        int i = (int)(y * Size.x + x);
        Elements[i] = value;
      }
    }

    public T this[float x, float y]
    {
      // Both coordinates are truncated toward zero before indexing, so (1.9, 2.7) reads cell (1,
      // 2).
      get { return Elements[(int)((int)y * Size.x + (int)x)]; }
      set
      {
        int i = (int)((int)y * Size.x + (int)x);
        Elements[i] = value;
      }
    }

    public T GetElement(Vector2 pos)
    {
      // Out-of-range positions are clamped to the nearest edge cell; for example, (-1, 5) on a 4
      // by 3 grid reads (0, 2).
      return this[Mathf.Clamp((int)pos.x, 0, (int)Size.x - 1), Mathf.Clamp((int)pos.y, 0, (int)Size.y - 1)];
    }

    public T GetElement(int index)
    {
      return this.Elements[index];
    }

    public List<T> GetAdjacentElements(Vector2 pos, List<Vector2> adjacentElements)
    {
      List<T> result = new List<T>();
      foreach (var element in adjacentElements)
      {
        T e = GetElement(pos + element);
        // Null cells are skipped. Because GetElement clamps, offsets past the edge return edge
        // cells, and the same cell can be added more than once.
        if (e != null)
        {
          result.Add(e);
        }
      }

      return result;
    }

    public List<Vector2> GetPossiblePositionsForShape(int[,] shapePos)
    {
      var result = new List<Vector2>();
      // The shape is indexed [row, column], so dimension 1 is compared with the width and
      // dimension 0 with the height.
      var width = (int)Size.x - shapePos.GetLength(1); // the lowest width index, that can still fit the shape inside
      var height = (int)Size.y - shapePos.GetLength(0); // the lowest height index, that can still fit the shape inside
      // For example, on a 4 by 3 grid with a 2 by 2 shape, origins run over x from 0 to 2 and y
      // from 0 to 1, giving six candidates.
      for (int i = 0; i <= height; i++)
      {
        for (int j = 0; j <= width; j++)
        {
          // runs through all elements of the shape
          bool match = true;
          for (int k = 0; k < shapePos.GetLength(0); k++)
          {
            for (int l = 0; l < shapePos.GetLength(1); l++)
            {
              // Every cell in the shape's bounding rectangle must be null; the values stored in
              // shapePos are not read.
              if (this[j + l, i + k] != null)
              {
                match = false;
              }
            }
          }

          if (match)
          {
            result.Add(new Vector2(j, i));
          }
        }
      }

      return result;
    }
  }
}
