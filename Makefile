SOURCES = $(wildcard src/*.cs stubs/*.cs)

all: web/bin/Backend.dll

obj/eMill.Resources.Resource.resources: src/Resource.resx
	mkdir -p obj
	resgen $< $@

web/bin/Backend.dll: $(SOURCES) obj/eMill.Resources.Resource.resources
	mkdir -p web/bin
	mcs -target:library -nowarn:436 -out:$@ -r:System.Web -r:System.Configuration \
		-resource:obj/eMill.Resources.Resource.resources $(SOURCES)

run: all
	bash serve.sh web

test: all
	bash tests/run.sh

.PHONY: all run test
