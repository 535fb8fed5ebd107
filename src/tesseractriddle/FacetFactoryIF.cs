/*
 * Builds a Facet for a given FacetStageobj wall.
 */
using UnityEngine;

namespace com.quavozo.tesseractriddle {
  interface FacetFactoryIF {
    Facet newFacet(FacetStageobj pWall);
  }

}
