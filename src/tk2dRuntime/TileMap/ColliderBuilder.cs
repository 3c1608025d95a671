/*
 * Builds MeshCollider geometry for tile map chunks. Build walks each layer that has collider
 * generation turned on and calls BuildForChunk on its non-empty chunks; without forceBuild it
 * handles only dirty chunks. BuildForChunk gathers triangles from the box and mesh colliders of
 * the chunk's sprites and merges vertices that lie within 0.01 per axis. It then drops pairs of
 * faces that share the same three vertices and installs the result on the chunk's MeshCollider.
 * When no geometry remains, it destroys the chunk's collider data instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace tk2dRuntime.TileMap
{
	/// <summary>
	/// Generates collider data for tilemaps.
	/// </summary>
	public static class ColliderBuilder
	{
		/// <summary>
		/// Builds collider data for a tile map.
		/// </summary>
		public static void Build( tk2dTileMap tileMap, bool forceBuild )
		{
			bool buildPhysicsMesh = (!forceBuild);
			
			int numLayers = tileMap.Layers.Length;
			for (int layer = 0; layer < numLayers; ++layer)
			{
				Layer currLayer = tileMap.Layers[layer];

				if (currLayer.IsEmpty || !tileMap.data.Layers[layer].generateCollider) { continue; }
			
				for (int y = 0; y < currLayer.numRows; ++y)
				{
					// Converts the chunk row to the tile row of the chunk's corner; with divY 32,
					// chunk row 2 starts at tile row 64.
					int baseY = y * currLayer.divY;
				
					for (int x = 0; x < currLayer.numColumns; ++x)
					{
						int baseX = x * currLayer.divX;
						
						SpriteChunk chunk = currLayer.GetChunk(x, y);
						if (buildPhysicsMesh && !chunk.Dirty)
						{
							continue;
						}
						
						if (chunk.IsEmpty) 
						{
							continue;
						}
						
						BuildForChunk( tileMap, chunk, baseX, baseY );
					}
				}
			}
		}
		
		public static void BuildForChunk( tk2dTileMap tileMap, SpriteChunk chunk, int baseX, int baseY )
		{
			Vector3[] positions = new Vector3[0];
			int[] indices = new int[0];
			
			BuildLocalMeshForChunk( tileMap, chunk, baseX, baseY, ref positions, ref indices );

			// optimize
			if (indices.Length > 2 * 3) {
				positions = WeldVertices( positions, ref indices );
				indices = RemoveDuplicateFaces( indices );
			}

			if (positions.Length > 0) {
				if (chunk.colliderMesh != null) {
					UnityEngine.Object.DestroyImmediate( chunk.colliderMesh );
					chunk.colliderMesh = null;
				}
				
				// An existing MeshCollider on the chunk object is reused, and one is added only
				// when none is present.
				if (chunk.meshCollider == null) {
					chunk.meshCollider = 
						chunk.gameObject.GetComponent(typeof(MeshCollider)) as MeshCollider;
					if (chunk.meshCollider == null) {
						chunk.meshCollider = (MeshCollider)chunk.gameObject.AddComponent(typeof(MeshCollider));
					}
				}
			
				chunk.colliderMesh = tileMap.GetOrCreateMesh();
				chunk.colliderMesh.vertices = positions;
				chunk.colliderMesh.triangles = indices;
				chunk.colliderMesh.RecalculateBounds();
			
				if (tileMap.serializeRenderData) {
					chunk.mesh.RecalculateNormals();
				}
			
				// Important to reset it, regardless
				chunk.meshCollider.sharedMesh = chunk.colliderMesh;
			}
			else {
				// A chunk whose tiles yield no collider geometry loses any collider data it had.
				chunk.DestroyColliderData( tileMap );
			}
		}
		
		private static void BuildLocalMeshForChunk(tk2dTileMap tileMap, SpriteChunk chunk, int baseX, int baseY, 
		                                           ref Vector3[] vertices, ref int[] indices)
		{
			List<Vector3> positions = new List<Vector3>();
			List<int> indicesList = new List<int>();
			
			int numSprites = tileMap.SpriteCollectionInst.spriteDefinitions.Length;
			
			Vector3 tileSize = tileMap.data.tileSize;
			UnityEngine.Object[] prefabs = tileMap.data.tilePrefabs;
			
			float tileRowOffset = 0;
			float tileColOffset = 0;
			tileMap.data.GetTileOffset( out tileRowOffset, out tileColOffset );

			int[] spriteIds = chunk.spriteIds;

			for (int y = 0; y < tileMap.partitionSizeY; ++y)
			{
				// Tiles in odd absolute rows are shifted along x by tileRowOffset tiles; with an
				// offset of 0.5, row 3 starts half a tile to the right.
				float rowOffset = ((baseY + y) & 1) * tileRowOffset;
				
				for (int x = 0; x < tileMap.partitionSizeX; ++x)
				{
					int tile = spriteIds[y * tileMap.partitionSizeX + x];
					
					Vector3 tileOrigin = new Vector3(tileSize.x * (x + rowOffset), 
					                                 tileSize.y * y, 0);
					
					// Ids outside the sprite collection, including negative ones, are skipped, and
					// so are tiles that have a prefab.
					if (tile < 0 || tile >= numSprites) 
						continue;

					if (prefabs[tile])
						continue;
					
					tk2dSpriteDefinition spriteDef = tileMap.SpriteCollectionInst.spriteDefinitions[tile];
					
					int currIndex = positions.Count;
					
					if (spriteDef.colliderType == tk2dSpriteDefinition.ColliderType.Box) {
						// For box colliders the first collider vertex is the centre and the second
						// is the half-extent; centre (0.5,0.5,0) at tile origin (1,0,0) with
						// half-extent (0.5,0.5,0.5) gives corners (1,0,-0.5) and (2,1,0.5).
						Vector3 bmid = spriteDef.colliderVertices[0] + tileOrigin;
						Vector3 bmin = spriteDef.colliderVertices[1];
						Vector3 bmin2 = bmid - bmin;
						Vector3 bmax2 = bmid + bmin;

						// Vertex order encodes the corner: adding 1 selects maximum z, adding 2
						// selects maximum x and adding 4 selects maximum y.
						positions.Add( new Vector3(bmin2.x, bmin2.y, bmin2.z));
						positions.Add( new Vector3(bmin2.x, bmin2.y, bmax2.z));
						positions.Add( new Vector3(bmax2.x, bmin2.y, bmin2.z));
						positions.Add( new Vector3(bmax2.x, bmin2.y, bmax2.z));

						positions.Add( new Vector3(bmin2.x, bmax2.y, bmin2.z));
						positions.Add( new Vector3(bmin2.x, bmax2.y, bmax2.z));
						positions.Add( new Vector3(bmax2.x, bmax2.y, bmin2.z));
						positions.Add( new Vector3(bmax2.x, bmax2.y, bmax2.z));

						// optimized out the triangle that is deemed 'degenerate'
						int[] boxIndices = new int[] {
							2,1,0,
							3,1,2,
							4,5,6,
							6,5,7,
							6,7,3,
							6,3,2,
							1,5,4,
							0,1,4
						};
						// The eight triangles cover the minimum and maximum y faces and the
						// minimum and maximum x faces, with none for the two faces of constant z.
						// Indices are offset by currIndex because all tiles share one vertex list.
						foreach (int index in boxIndices) indicesList.Add( currIndex + index );
					}
					else if (spriteDef.colliderType == tk2dSpriteDefinition.ColliderType.Mesh) {
						for (int i = 0; i < spriteDef.colliderVertices.Length; ++i) {
							Vector3 origColl = spriteDef.colliderVertices[i];
							Vector3 newColl = origColl + tileOrigin;
							
							positions.Add( newColl );
						}
						
						int[] collectionFwdIndices = spriteDef.colliderIndicesFwd;
						// Mesh collider vertices are copied with only the tile origin added, and
						// their forward indices get the same currIndex offset.
						foreach (int index in collectionFwdIndices) indicesList.Add(currIndex + index);
					}
				} // ...for (int x = 0...
			} // ...for (int y = 0...

			vertices = positions.ToArray();
			indices  = indicesList.ToArray();
		}

		static int CompareWeldVertices(Vector3 a, Vector3 b) {
			// Axes are compared in x, y, z order, and the first axis that differs by more than
			// 0.01 decides the sign; (1.000,2,0) and (1.005,2,0) therefore compare as equal.
			float kVectorEqualityTolerance = 0.01f;
			
			float componentDelta = a.x - b.x;
			if (Mathf.Abs(componentDelta) > kVectorEqualityTolerance) {
				return (int)Mathf.Sign(componentDelta);
			}
			componentDelta = a.y - b.y;
			if (Mathf.Abs(componentDelta) > kVectorEqualityTolerance) {
				return (int)Mathf.Sign(componentDelta);
			}
			componentDelta = a.z - b.z;
			if (Mathf.Abs(componentDelta) > kVectorEqualityTolerance) {
				return (int)Mathf.Sign(componentDelta);
			}
			return 0;
		}

		// this method modifies 'indices'	
		static Vector3[] WeldVertices(Vector3[] vertices, ref int[] indices) {
			int[] vxIndices = new int[vertices.Length];
			for (int i = 0; i < vertices.Length; ++i) {
				vxIndices[i] = i;
			}

			Array.Sort( vxIndices, delegate(int a, int b) {
				return CompareWeldVertices( vertices[a], vertices[b] );
			});
			
			List<Vector3> newPositions = new List<Vector3>();
			int[] indexRemap = new int[vertices.Length];
			
			// Needs at least one vertex. Sorting places vertices that weld together next to each
			// other, and each vertex is compared with the first vertex of its run, not with its
			// predecessor.
			Vector3 currUniqueVertex = vertices[vxIndices[0]];
			newPositions.Add(currUniqueVertex);
			indexRemap[vxIndices[0]] = newPositions.Count - 1;
			for (int i = 1; i < vxIndices.Length; ++i) {
				Vector3 currentVertex = vertices[vxIndices[i]];
				if (CompareWeldVertices(currentVertex, currUniqueVertex) == 0) {
					indexRemap[vxIndices[i]] = newPositions.Count - 1;
				}
				else {
					currUniqueVertex = currentVertex;
					newPositions.Add (currUniqueVertex);
					indexRemap[vxIndices[i]] = newPositions.Count - 1;
				}
				indexRemap[vxIndices[i]] = newPositions.Count - 1;
			}

			for (int i = 0; i < indices.Length; ++i) {
				// The caller's index array is rewritten in place so that it points into the
				// returned, shorter position array.
				indices[i] = indexRemap[indices[i]];
			}
			
			return newPositions.ToArray();
		}
		
		static int CompareDuplicateFaces( int[] indices, int face0index, int face1index ) {
			for (int i = 0; i < 3; ++i) {
				int delta = indices[face0index + i] - indices[face1index + i];
				if (delta != 0) return delta;
			}
			return 0;
		}


		
		// assumes RHR, front face always points out
		static int[] RemoveDuplicateFaces(int[] indices) {
			int[] sortedFaceIndices = new int[indices.Length];
			// Sorting each face's three indices makes faces with the same corners match whatever
			// their winding; 6,7,3 and 3,7,6 both become 3,6,7.
			for (int i = 0; i < indices.Length; i += 3) {
				int[] localFaceIndices = new int[] { 
					indices[i], indices[i+1], indices[i+2]
				};
				Array.Sort( localFaceIndices );
				sortedFaceIndices[i+0] = localFaceIndices[0];
				sortedFaceIndices[i+1] = localFaceIndices[1];
				sortedFaceIndices[i+2] = localFaceIndices[2];
			}
			
			int[] faceIndices = new int[indices.Length / 3];
			for (int i = 0; i < indices.Length; i += 3) {
				faceIndices[i / 3] =  i;
			}

			// The face start offsets are sorted so that identical faces become neighbours.
			Array.Sort( faceIndices, 
			           delegate( int a, int b ) {
				return CompareDuplicateFaces( sortedFaceIndices, a, b );
			});

			List<int> newIndices = new List<int>();
			for (int i = 0; i < faceIndices.Length; ++i) {
				// When two neighbouring faces match, both are dropped. After welding, the right
				// side of one box and the left side of the box beside it share corners, so the
				// wall between the two boxes disappears.
				if (i != faceIndices.Length - 1) {
					// may not be the most elegant solution
					if (CompareDuplicateFaces(sortedFaceIndices, faceIndices[i], faceIndices[i+1]) == 0) {
						++i;
						continue;
					}
				}

				for (int j = 0; j < 3; ++j) {
					// Kept faces are copied from the unsorted indices, so their winding is
					// preserved, while their order follows the face sort.
					newIndices.Add( indices[faceIndices[i] + j] );
				}
			}

			return newIndices.ToArray();
		}
	}
}
